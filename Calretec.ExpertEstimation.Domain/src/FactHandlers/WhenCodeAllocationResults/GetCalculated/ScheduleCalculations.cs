/*
 * Picks the follow-up calculations after code allocation results arrive. It gathers the ids of the
 * calculated code sets and asks the escalation check about the active cash flow scenario and the
 * escalation setting. Only when the active scenario's code set is among those ids does the chain
 * continue to escalation or cash flow. Resource usage is scheduled for the calculated code sets in
 * every case.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCodeAllocationResults.GetCalculated
{
    using Facts.CodeAllocation;
    using Checks.Escalation;
    using Enums;
    using Interfaces;
    using System.Linq;

    public class ScheduleCalculations : EventHandlerBase, IHandle<CodeAllocationResultsCalculated>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(CodeAllocationResultsCalculated fact)
        {
            var calculatedCodeSetIds = fact.Results.Select(i => i.Id).ToArray();
            var checkInfo = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(checkInfo);

            // Example: if the results cover code sets A and B but the active scenario uses code
            // set C, neither escalation nor cash flow is scheduled.
            if (checkInfo.HasActiveCashFlowScenario 
                && checkInfo.ActiveCashFlowScenarioCodeSetId.HasValue
                && calculatedCodeSetIds.Contains(checkInfo.ActiveCashFlowScenarioCodeSetId.Value))
            {
                if (checkInfo.EscalationIsEnabled
                    && fact.SourceCalculationType == ScheduledCalculationType.PreEscalationCodeAllocation)
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Escalation);
                }

                // With escalation disabled, only a plain code allocation run leads on to the cash
                // flow. A pre-escalation run then schedules nothing in this block.
                if (!checkInfo.EscalationIsEnabled
                    && fact.SourceCalculationType == ScheduledCalculationType.CodeAllocation)
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId,
                        ScheduledCalculationType.CashFlow);
                }
            }

            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage,
                calculatedCodeSetIds);
        }
    }
}
