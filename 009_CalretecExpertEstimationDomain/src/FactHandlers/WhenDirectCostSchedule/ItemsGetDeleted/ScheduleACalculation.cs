using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    /// <summary>
    /// Schedules a spread group schedule removal calculation for the project after items are
    /// removed.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            // Passes false as the third flag, as the insert handler also does.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread, false);
        }
    }
}
