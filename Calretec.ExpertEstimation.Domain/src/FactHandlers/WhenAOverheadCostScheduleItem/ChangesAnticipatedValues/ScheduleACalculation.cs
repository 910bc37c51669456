/*
 * Requests an overhead cost schedule calculation that is limited to the item whose anticipated
 * values changed.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesAnticipatedValues
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemAnticipatedValuesChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemAnticipatedValuesChanged fact)
        {
            // The one-element array carries only this fact's item id; each fact makes its own
            // ScheduleCalculation call.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] {fact.Item.Id});
        }
    }
}
