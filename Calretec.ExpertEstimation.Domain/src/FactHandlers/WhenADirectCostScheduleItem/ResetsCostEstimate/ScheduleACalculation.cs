/*
 * Schedules a direct cost schedule calculation limited to the item whose cost estimate was reset.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ResetsCostEstimate
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemCostEstimateReset>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemCostEstimateReset fact)
        {
            // The item id is the only entry in the id array, and the trailing false is passed
            // through as is.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule,
                new[] { fact.Item.Id }, false);
        }
    }
}
