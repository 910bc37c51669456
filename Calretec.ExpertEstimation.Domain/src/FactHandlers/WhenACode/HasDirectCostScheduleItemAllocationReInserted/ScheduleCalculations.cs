/*
 * After direct cost schedule item allocations are re-inserted, schedules calculations for the
 * project. The code-allocation calculation for the fact's code set is always scheduled. Cash-flow
 * resource usage and cash flow are added first only when the escalation check reports that
 * escalation is on and the active cash-flow scenario uses this code set.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectCostScheduleItemAllocationReInserted
{
    public class ScheduleCalculations : EventHandlerBase,
        IHandle<DirectCostScheduleItemCodeAllocationsReInserted>,
        IHandleFacts
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemCodeAllocationsReInserted fact)
        {
            var escalationStatus = new CanEscalationBeCalculated(fact.ProjectId);
            // The check runs against the project before its properties are read in the condition
            // below.
            DomainChecks.Check(escalationStatus);

            if (escalationStatus.EscalationIsEnabled &&
                escalationStatus.HasActiveCashFlowScenario &&
                escalationStatus.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                // Resource usage is scheduled for the fact's code set alone, while the cash-flow
                // call that follows passes only the project id.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
