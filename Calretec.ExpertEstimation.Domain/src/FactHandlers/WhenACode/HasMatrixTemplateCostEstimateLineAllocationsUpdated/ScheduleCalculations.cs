/*
 * Schedules project calculations when matrix template cost estimate line allocations are updated.
 * A CanEscalationBeCalculated check gates the cash-flow resource usage and cash-flow calculations.
 * Both need escalation enabled and the active scenario's code set matching the fact's. The
 * code-allocation calculation for the fact's code set is scheduled unconditionally at the end.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasMatrixTemplateCostEstimateLineAllocationsUpdated
{
    public class ScheduleCalculations : EventHandlerBase,
        IHandle<MatrixTemplateCostEstimateLineAllocationsUpdated>,
        IHandleFacts
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MatrixTemplateCostEstimateLineAllocationsUpdated fact)
        {
            var escalationStatus = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(escalationStatus);

            // The three tests are combined with &&, so any one failing leaves out both cash-flow
            // calculations.
            if (escalationStatus.EscalationIsEnabled &&
                escalationStatus.HasActiveCashFlowScenario &&
                escalationStatus.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                // The resource usage calculation carries the fact's code set as a one-element
                // array, while cash flow below is given only the project id.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
