/*
 * Schedules recalculations after the direct schedule item allocation types of a code set change.
 * An escalation check gates the cash flow work, and code allocation is queued in every case.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.ChangesDirectScheduleItemAllocationTypes
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<CodeDirectScheduleItemAllocationsTypesChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeDirectScheduleItemAllocationsTypesChanged fact)
        {
            CanEscalationBeCalculated check = new CanEscalationBeCalculated(fact.ProjectId);
            // The check's flags are read only after DomainChecks.Check has run it for this
            // project.
            DomainChecks.Check(check);

            // This requires escalation to be enabled, an active cash flow scenario, and that
            // scenario's code set to equal the changed one. Resource usage is then scheduled for
            // just this code set, followed by cash flow with no code set ids.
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
