/*
 * Asks the unit of work to schedule a code allocation calculation for the project, limited to the
 * one overhead item whose cost estimate was reset. Handle itself calculates nothing.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ResetsCostEstimate
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemCostEstimateReset>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemCostEstimateReset fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.Item.Id });
        }
    }
}
