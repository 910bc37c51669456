/*
 * Schedules follow-up calculations after direct cost schedule item code allocations are added. A
 * CanEscalationBeCalculated check for the project decides whether cash-flow resource usage and
 * cash flow are scheduled. A code-allocation calculation for the fact's code set is scheduled in
 * every case.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectCostScheduleItemAllocatedAdded
{
    public class ScheduleCalculations : EventHandlerBase,
        IHandle<DirectCostScheduleItemCodeAllocationsAdded>,
        IHandleFacts
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemCodeAllocationsAdded fact)
        {
            var escalationStatus = new CanEscalationBeCalculated(fact.ProjectId);
            // The status object is put through DomainChecks.Check before any of its properties is
            // read.
            DomainChecks.Check(escalationStatus);

            // All three conditions must hold: an active scenario on code set A with a fact for
            // code set B schedules only the final code-allocation calculation.
            if (escalationStatus.EscalationIsEnabled &&
                escalationStatus.HasActiveCashFlowScenario &&
                escalationStatus.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
