/*
 * After overhead cost schedule item allocations are added, schedules calculations for the project.
 * The escalation check decides whether cash-flow resource usage, scoped to the fact's code set,
 * and cash flow come first. That happens only when escalation is on and the active cash-flow
 * scenario uses this code set. A code-allocation calculation for the code set is always scheduled
 * last.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasOverheadCostScheduleItemAllocationAdded
{
    public class ScheduleCalculations : EventHandlerBase,
        IHandle<OverheadCostScheduleItemCodeAllocationsAdded>,
        IHandleFacts
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemCodeAllocationsAdded fact)
        {
            var escalationStatus = new CanEscalationBeCalculated(fact.ProjectId);
            // The check is applied before its status properties are read below.
            DomainChecks.Check(escalationStatus);

            if (escalationStatus.EscalationIsEnabled &&
                escalationStatus.HasActiveCashFlowScenario &&
                escalationStatus.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            // Scheduled on every call, including when escalation is disabled or another code set
            // drives the active scenario.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
