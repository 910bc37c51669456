/*
 * Schedules an overhead cost schedule calculation for the project when an item's user column value
 * changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesUserColumnValue
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemUserColumnValueChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemUserColumnValueChanged fact)
        {
            // Only the changed item's id is passed, one call per fact, in the same form the
            // resource change handler uses.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] { fact.Item.Id }, false);
        }
    }
}
