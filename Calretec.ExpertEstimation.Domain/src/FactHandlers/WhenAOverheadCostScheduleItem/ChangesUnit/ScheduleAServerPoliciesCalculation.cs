/*
 * Schedules a server policies calculation for the project whenever an overhead schedule item's
 * unit changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesUnit
{
    public class ScheduleAServerPoliciesCalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemUnitChanged>
    {
        public ScheduleAServerPoliciesCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemUnitChanged fact)
        {
            // Only the project id is passed, and every unit fact triggers its own scheduling call.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ServerPolicies, false);
        }
    }
}
