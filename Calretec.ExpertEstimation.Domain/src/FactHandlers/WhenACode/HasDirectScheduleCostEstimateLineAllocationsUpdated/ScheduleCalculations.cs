/*
 * Reacts to updated direct schedule cost estimate line allocations by scheduling project
 * calculations. An escalation check first decides whether cash-flow resource usage, for this code
 * set, and cash flow are scheduled. This happens only when escalation is enabled and the active
 * cash-flow scenario uses the fact's code set. The code-allocation calculation is then scheduled
 * unconditionally.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectScheduleCostEstimateLineAllocationsUpdated
{
    public class ScheduleCalculations : EventHandlerBase,
        IHandle<DirectScheduleCostEstimateLineAllocationsUpdated>,
        IHandleFacts
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectScheduleCostEstimateLineAllocationsUpdated fact)
        {
            var escalationStatus = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(escalationStatus);

            // A fact for a code set other than the active scenario's skips both cash-flow
            // calculations even with escalation enabled.
            if (escalationStatus.EscalationIsEnabled &&
                escalationStatus.HasActiveCashFlowScenario &&
                escalationStatus.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            // Always reached, so every update triggers a code-allocation calculation for its code
            // set.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
