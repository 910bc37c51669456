/*
 * Schedules a cash flow or escalation calculation when an activity's finish date changes in the
 * project's active cash flow scenario. Changes in any other scenario, or when no cash flow
 * scenario is active, schedule nothing.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesFinishDate
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ActivityFinishDateChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ActivityFinishDateChanged fact)
        {
            // The check is given to DomainChecks.Check before any of its properties are read.
            var canCalculateEscalationCheck = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(canCalculateEscalationCheck);

            if (canCalculateEscalationCheck.HasActiveCashFlowScenario && canCalculateEscalationCheck.CashFlowScenarioId == fact.ScenarioId)
            {
                // Escalation when it is enabled, otherwise CashFlow; for example, an active
                // scenario equal to fact.ScenarioId with escalation disabled schedules CashFlow.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, canCalculateEscalationCheck.EscalationIsEnabled
                    ? Enums.ScheduledCalculationType.Escalation
                    : Enums.ScheduledCalculationType.CashFlow);
            }
        }
    }
}
