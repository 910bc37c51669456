/*
 * On every item-state-changed fact, schedules an overhead cost schedule calculation for the fact's
 * project, limited to an array holding only that item's Id; unlike the message handlers, it keeps
 * no state between facts.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemState
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<OverheadCostScheduleItemItemStateChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemItemStateChanged fact) { UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] { fact.Item.Id }, false); }
    }
}
