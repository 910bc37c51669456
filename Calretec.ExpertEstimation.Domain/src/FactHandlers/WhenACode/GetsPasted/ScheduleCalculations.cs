/*
 * Schedules recalculations after codes are pasted into a code set. An escalation check gates the
 * cash flow work, and code allocation is queued regardless.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsPasted
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<CodesPasted>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodesPasted fact)
        {
            // Unlike the handler for a single added code, this one does not skip misallocation
            // codes.
            CanEscalationBeCalculated check = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(check);

            // Cash flow work needs escalation enabled, an active scenario, and that scenario's
            // code set equal to the fact's. Resource usage is limited to this code set and is
            // scheduled before cash flow.
            if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario && check.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
