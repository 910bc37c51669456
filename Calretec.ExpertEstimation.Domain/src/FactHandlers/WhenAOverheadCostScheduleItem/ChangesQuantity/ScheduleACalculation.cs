/*
 * Schedules an overhead cost schedule recalculation for the one item whose quantity changed.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<OverheadCostScheduleItemQuantityChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemQuantityChanged fact)
        {
            // Only the changed item's id is given, so the scheduled calculation is tied to that
            // item alone.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] { fact.Item.Id });
        }
    }
}
