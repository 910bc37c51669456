/*
 * Schedules recalculations after a code is added, unless it is a misallocation code. An escalation
 * check gates the cash flow work.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsCreated
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<CodeAdded>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeAdded fact)
        {
            // For a misallocation code, the handler runs no check and schedules nothing, not even
            // code allocation.
            if (!fact.Code.IsMisallocationCode)
            {
                CanEscalationBeCalculated check = new CanEscalationBeCalculated(fact.ProjectId);
                DomainChecks.Check(check);

                // Cash flow work needs escalation enabled, an active scenario, and that scenario's
                // code set equal to the fact's. Resource usage is scheduled for this code set
                // before the cash flow.
                if (check.EscalationIsEnabled && check.HasActiveCashFlowScenario && check.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
                }
                // For any non-misallocation code, code allocation is scheduled whether or not
                // escalation applies.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });
            }
        }
    }
}
