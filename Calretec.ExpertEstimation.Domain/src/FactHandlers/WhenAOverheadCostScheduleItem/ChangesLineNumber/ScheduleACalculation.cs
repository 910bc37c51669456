/*
 * Asks the unit of work to recalculate the overhead cost schedule for the single item whose line
 * number changed.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesLineNumber
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<OverheadCostScheduleLineNumberChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleLineNumberChanged fact)
        {
            // Only the changed item's id is passed, so the calculation is scheduled for that item
            // alone rather than for a list of items.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, new[] { fact.Item.Id });
        }
    }
}
