/*
 * On every overhead item quantity change, schedules a spread calculation for the project.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity
{
    public class ScheduleASpreadCalculation : EventHandlerBase,
        IHandle<OverheadCostScheduleItemQuantityChanged>
    {
        public ScheduleASpreadCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemQuantityChanged fact)
        {
            // No item ids are passed here, unlike the overhead schedule calculation, so the spread
            // request names no particular items.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread);
        }
    }
}
