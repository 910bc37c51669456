/*
 * When overhead cost schedule items are removed, requests an estimated-cost recalculation for the
 * project, regardless of which or how many items were removed.
 */
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.ItemsGetDeleted
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<OverheadCostScheduleItemsRemoved>,
        IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemsRemoved fact)
        {
            // Requested for every removal fact, independent of whether any code allocations
            // changed.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.EstimatedCosts, false);
        }
    }
}
