/*
 * Schedules recalculations after the direct cost schedule item allocation percentages of a code
 * set change. An escalation check decides whether cash flow work is needed. Code allocation is
 * queued in every case.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.ChangesDirectCostScheduleItemAllocationPercentages
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<CodeDirectScheduleItemAllocationsPercentagesChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeDirectScheduleItemAllocationsPercentagesChanged fact)
        {
            CanEscalationBeCalculated check = new CanEscalationBeCalculated(fact.ProjectId);
            // The check's flags are read only after DomainChecks.Check has run it for this
            // project.
            DomainChecks.Check(check);

            // Cash flow work applies only when escalation is enabled, a cash flow scenario is
            // active, and that scenario uses the changed code set. Resource usage is scheduled
            // first and is limited to this code set. The cash flow call passes no code set ids.
            if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario && check.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }
            // Runs whether or not the escalation branch was taken.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
