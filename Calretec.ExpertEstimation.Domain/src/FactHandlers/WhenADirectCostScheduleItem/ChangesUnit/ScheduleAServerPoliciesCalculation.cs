/*
 * Requests direct cost, overhead cost and server policies calculations for the project each time a
 * direct cost schedule item's unit changes.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesUnit
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;


    public class ScheduleAServerPoliciesCalculation : EventHandlerBase,
                                                      IHandle<DirectCostScheduleItemUnitChanged>
    {
        public ScheduleAServerPoliciesCalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemUnitChanged fact)
        {
            // No item ids are passed, so the request names only the project. The flags are ORed
            // into one value, so a single call covers every listed calculation kind.
            UnitOfWork.ScheduleCalculation(fact.ProjectId,
                                           ScheduledCalculationType.DirectCostSchedule |
                                           ScheduledCalculationType.OverheadCostSchedule |
                                           ScheduledCalculationType.OverheadCostSchedule |
                                           ScheduledCalculationType.DirectCostSchedule |
                                           ScheduledCalculationType.ServerPolicies);
        }
    }
}
