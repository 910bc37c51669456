/*
 * Schedules an overhead cost schedule recalculation when an item's parent or effective parent
 * changes, covering both the moved item and the parent it left.
 */
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesParent
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<OverheadCostScheduleItemParentIdChanged>,
        IHandle<OverheadCostScheduleItemEffectiveParentIdChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemParentIdChanged fact)
        {
            // The former parent's id is included so that the parent the item moved away from is
            // recalculated along with the item itself.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] { fact.CostScheduleItem.Id, fact.FromParentId });
        }

        public void Handle(OverheadCostScheduleItemEffectiveParentIdChanged fact)
        {
            // This mirrors the parent change above, but uses the effective parent the item moved
            // away from.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] { fact.CostScheduleItem.Id, fact.FromEffectiveParentId });
        }
    }
}
