/*
 * Schedules a cash flow or escalation calculation when one activity quantity changes in the
 * project's active cash flow scenario. A change in any other scenario, or with no active cash flow
 * scenario, schedules nothing.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesQuantity
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ActivityQuantityChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ActivityQuantityChanged fact)
        {
            // The check is passed to DomainChecks.Check first; its properties are read only after
            // that.
            var canCalculateEscalationCheck = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(canCalculateEscalationCheck);

            if (canCalculateEscalationCheck.HasActiveCashFlowScenario && canCalculateEscalationCheck.CashFlowScenarioId == fact.ScenarioId)
            {
                // Escalation when it is enabled, otherwise CashFlow; for example, a matching
                // active scenario with escalation disabled schedules CashFlow.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, canCalculateEscalationCheck.EscalationIsEnabled
                    ? Enums.ScheduledCalculationType.Escalation
                    : Enums.ScheduledCalculationType.CashFlow);
            }
        }
    }
}
