/*
 * After global defines are added, schedules calculations for the project's resources, direct cost
 * schedule, overhead cost schedule, quotation comparisons and estimated costs. The five calls are
 * made in this order on every fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefines;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenGlobalDefines.GetsAdded
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<GlobalDefinesAdded>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(GlobalDefinesAdded fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.EstimatedCosts);
        }
    }
}
