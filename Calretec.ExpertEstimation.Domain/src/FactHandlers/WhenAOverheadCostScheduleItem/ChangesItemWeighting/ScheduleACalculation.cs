/*
 * On every weighting-changed fact, schedules an overhead cost schedule calculation for the fact's
 * project; unlike the item-state and item-type handlers, it passes no item Ids.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemWeighting
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<OverheadCostScheduleItemItemWeightingChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemItemWeightingChanged fact) { UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, false); }
    }
}
