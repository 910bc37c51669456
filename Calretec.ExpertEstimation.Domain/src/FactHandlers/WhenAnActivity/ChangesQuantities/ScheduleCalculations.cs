/*
 * Schedules a cash flow or escalation calculation when an activity's quantities change in the
 * project's active cash flow scenario. Changes in other scenarios, or when no cash flow scenario
 * is active, schedule nothing.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesQuantities
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ActivityQuantitiesChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ActivityQuantitiesChanged fact)
        {
            // The check is passed to DomainChecks.Check before its properties are read.
            var canCalculateEscalationCheck = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(canCalculateEscalationCheck);

            if (canCalculateEscalationCheck.HasActiveCashFlowScenario && canCalculateEscalationCheck.CashFlowScenarioId == fact.ScenarioId)
            {
                // Escalation if it is enabled, otherwise CashFlow; for example, with escalation
                // enabled and fact.ScenarioId equal to the active scenario, Escalation is
                // scheduled.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, canCalculateEscalationCheck.EscalationIsEnabled
                    ? Enums.ScheduledCalculationType.Escalation
                    : Enums.ScheduledCalculationType.CashFlow);
            }
        }
    }
}
