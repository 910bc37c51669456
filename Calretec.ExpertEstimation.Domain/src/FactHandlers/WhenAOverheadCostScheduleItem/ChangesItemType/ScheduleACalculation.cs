/*
 * On every item-type-changed fact, schedules an overhead cost schedule calculation for the fact's
 * project, passing an array holding only that item's Id; no state is kept between facts.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemType
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<OverheadCostScheduleItemItemTypeChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemItemTypeChanged fact) { UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] { fact.Item.Id }, false); }
    }
}
