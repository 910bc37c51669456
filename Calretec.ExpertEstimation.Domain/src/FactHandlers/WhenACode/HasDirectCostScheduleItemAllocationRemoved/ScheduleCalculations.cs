/*
 * Schedules calculations once direct cost schedule item allocations are removed.
 * CanEscalationBeCalculated is checked for the project. When escalation is enabled and the active
 * cash-flow scenario's code set equals the fact's, cash-flow resource usage and cash flow are
 * scheduled. A code-allocation calculation for the code set follows in every case.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectCostScheduleItemAllocationRemoved
{
    public class ScheduleCalculations : EventHandlerBase,
        IHandle<DirectCostScheduleItemCodeAllocationsRemoved>,
        IHandleFacts
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemCodeAllocationsRemoved fact)
        {
            var escalationStatus = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(escalationStatus);

            // If there is no active scenario, the code set id comparison is still evaluated only
            // after the first two conditions pass, because && stops early.
            if (escalationStatus.EscalationIsEnabled &&
                escalationStatus.HasActiveCashFlowScenario &&
                escalationStatus.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            // Scheduled whatever the escalation outcome, after any cash-flow calculations.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
