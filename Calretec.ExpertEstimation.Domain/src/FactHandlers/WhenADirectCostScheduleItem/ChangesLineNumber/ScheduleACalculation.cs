/*
 * Schedules a direct cost schedule calculation for only the item whose line number changed. The
 * same fact is also handled by the named-cell reference check in this namespace.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesLineNumber
{
    /// <summary>
    /// A line number change reschedules rates for that item only.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleLineNumberChanged>, IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
           : base(unitOfWork) { }

        public void Handle(DirectCostScheduleLineNumberChanged fact)
        {
            // The implicitly typed array holds just the item's id.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, new[] { fact.Item.Id });
        }
    }
}
