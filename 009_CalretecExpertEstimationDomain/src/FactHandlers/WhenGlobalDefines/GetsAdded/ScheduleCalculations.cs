using Calretec.ExpertEstimation.Domain.Facts.GlobalDefines;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenGlobalDefines.GetsAdded
{
    /// <summary>
    /// New global values can affect every figure that uses them, so each of these calculation types
    /// is scheduled for the project.
    /// </summary>
    public class ScheduleCalculations : EventHandlerBase, IHandle<GlobalDefinesAdded>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(GlobalDefinesAdded fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.HoursCalculations);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ScheduleCosts);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CostEstimateLines);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationTotals);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ActualTotals);
        }
    }
}
