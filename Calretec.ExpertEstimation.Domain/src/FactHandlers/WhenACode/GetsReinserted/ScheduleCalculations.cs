/*
 * Schedules recalculations after codes are reinserted into a code set. An escalation check decides
 * whether cash flow work is needed, and code allocation is queued in every case.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsReinserted
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<CodesReInserted>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodesReInserted fact)
        {
            CanEscalationBeCalculated check = new CanEscalationBeCalculated(fact.ProjectId);
            // The check's flags are read only after DomainChecks.Check has run it for this
            // project.
            DomainChecks.Check(check);

            // All three conditions must hold. Resource usage is then scheduled for this code set
            // only, followed by cash flow with no code set ids.
            if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario && check.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }
            // This runs even when the escalation branch is skipped.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
        }
    }
}
