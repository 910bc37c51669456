/*
 * Schedules an overhead cost schedule calculation for the project whenever an item's total
 * percentage allocated changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesTotalPercentageAllocated
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemTotalPercentageAllocatedChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemTotalPercentageAllocatedChanged fact)
        {
            // No item ids are passed here, unlike the resource and user column handlers, which
            // name the changed item.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, false);
        }
    }
}
