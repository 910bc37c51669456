/*
 * Schedules calculations after group resource cost estimate line allocations change. The
 * CanEscalationBeCalculated result controls whether cash-flow resource usage and cash flow are
 * scheduled. That requires escalation to be enabled, an active cash-flow scenario to exist and
 * that scenario's code set to equal the fact's. A code-allocation calculation for the code set is
 * scheduled afterwards regardless.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasGroupResourceCostEstimateLineAllocationsUpdated
{
    public class ScheduleCalculations : EventHandlerBase,
        IHandle<GroupResourceCostEstimateLineAllocationsUpdated>,
        IHandleFacts
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(GroupResourceCostEstimateLineAllocationsUpdated fact)
        {
            var escalationStatus = new CanEscalationBeCalculated(fact.ProjectId);
            // DomainChecks.Check is given the status before the condition reads
            // EscalationIsEnabled, HasActiveCashFlowScenario and ActiveCashFlowScenarioCodeSetId.
            DomainChecks.Check(escalationStatus);

            if (escalationStatus.EscalationIsEnabled &&
                escalationStatus.HasActiveCashFlowScenario &&
                escalationStatus.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                // Resource usage is limited to the fact's code set by the one-element array; cash
                // flow is scheduled next with only the project id.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
