/*
 * Each time an item's exclude-from-project flag changes, asks the unit of work to schedule an
 * overhead cost schedule calculation for that one item. Unlike the message handlers beside it,
 * this handler keeps no state between facts, so every fact schedules its own calculation.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesExcludeFromProject
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemExcludeFromProjectChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemExcludeFromProjectChanged fact)
        {
            UnitOfWork.ScheduleCalculation(
                fact.ProjectId,
                ScheduledCalculationType.OverheadCostSchedule,
                new[] { fact.Item.Id },
                false);
        }
    }
}
