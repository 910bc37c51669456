/*
 * Schedules an overhead cost schedule calculation for the project whenever an item's resource
 * changes, limited to that item's id.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesResource
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemResourceChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemResourceChanged fact)
        {
            // Each fact makes its own call with a one-element id array, so several changed items
            // produce several scheduling calls.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] { fact.Item.Id }, false);
        }
    }
}
