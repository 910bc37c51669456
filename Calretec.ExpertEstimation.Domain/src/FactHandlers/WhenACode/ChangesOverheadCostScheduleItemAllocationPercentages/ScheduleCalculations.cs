/*
 * Schedules recalculations after the overhead cost schedule item allocation percentages of a code
 * set change. An escalation check decides whether cash flow work is needed, and code allocation is
 * queued regardless.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.ChangesOverheadCostScheduleItemAllocationPercentages
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<OverheadCostScheduleItemCodeAllocationsPercentagesChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemCodeAllocationsPercentagesChanged fact)
        {
            CanEscalationBeCalculated check = new CanEscalationBeCalculated(fact.ProjectId);
            // The check's flags are read only after DomainChecks.Check has run it for this
            // project.
            DomainChecks.Check(check);

            // All three conditions must hold: escalation is enabled, a cash flow scenario is
            // active, and that scenario's code set matches the fact's. Resource usage is then
            // scheduled for this code set only, followed by cash flow with no code set ids.
            if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario && check.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }
            // Code allocation for the code set is always scheduled, even when escalation does not
            // apply.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
