/*
 * Schedules recalculations when a cash flow scenario's active flag changes, but only if the
 * escalation check reports that the project has an active scenario. With escalation enabled, it
 * schedules pre-escalation resource usage for the scenario's code set when one is set, followed by
 * escalation. Otherwise it schedules a currency calculation. A cash flow calculation is scheduled
 * last in both cases.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.ChangesIsActive;

public class ScheduleCalculations : EventHandlerBase, IHandle<CashFlowScenarioIsActiveChanged>
{
    public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
    {

    }

    public void Handle(CashFlowScenarioIsActiveChanged fact)
    {
        var escalationCheck = new CanEscalationBeCalculated(fact.ProjectId);
        DomainChecks.Check(escalationCheck);

        if (escalationCheck.HasActiveCashFlowScenario)
        {
            // we need to recalculate all costs
            if (escalationCheck.EscalationIsEnabled)
            {
                // Without a code set id the pre-escalation step is skipped, and only escalation is
                // scheduled.
                if (fact.Scenario.CodeSetId != null)
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.PreEscalationCashFlowResourceUsage,
                        new[] {fact.Scenario.CodeSetId.Value}, false);
                }
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Escalation, false);
            }
            else
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Currency, false);
            }
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow, false);
        }
    }
}
