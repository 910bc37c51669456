/*
 * After matrix template code allocations are updated, runs the escalation check for the project.
 * If escalation is enabled and the active cash-flow scenario is on the fact's code set, it
 * schedules cash-flow resource usage for that code set and then cash flow. In every case it then
 * schedules a code-allocation calculation for the code set.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasMatrixTemplateAllocationsUpdated
{
    public class ScheduleCalculations : EventHandlerBase,
        IHandle<MatrixTemplateCodeAllocationUpdated>,
        IHandleFacts
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MatrixTemplateCodeAllocationUpdated fact)
        {
            var escalationStatus = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(escalationStatus);

            // Example: escalation enabled, but no active scenario, makes the condition false, so
            // only the code-allocation calculation is scheduled.
            if (escalationStatus.EscalationIsEnabled &&
                escalationStatus.HasActiveCashFlowScenario &&
                escalationStatus.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            // Runs whether or not the cash-flow branch was taken.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
