/*
 * Schedules a spread calculation for the project whenever direct cost schedule items are inserted.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.HasInsertedItems
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemsInserted>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemsInserted fact)
        {
            // Uses the Spread type, whereas the removal handler schedules the DirectCostSchedule
            // type.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread, false);
        }
    }
}
