/*
 * Decides which follow-up calculations a cash flow resource usage result triggers for its project.
 * It first asks the escalation check for the project's escalation state, then queues calculations
 * on the unit of work.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCashFlowResourceUsageResults.GetCalculated
{
    using Facts.CashFlowResourceUsage;
    using Checks.Escalation;
    using Enums;
    using Interfaces;

    public class ScheduleCalculations : EventHandlerBase, IHandle<CashFlowResourceUsageResultsCalculated>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(CashFlowResourceUsageResultsCalculated fact)
        {
            var checkInfo = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(checkInfo);

            // Escalation is rescheduled only when the project has escalation enabled and the
            // finished run came from an escalation calculation. Any other source skips this step.
            if (checkInfo.EscalationIsEnabled
                && fact.SourceCalculationType == ScheduledCalculationType.Escalation)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId,
                    ScheduledCalculationType.Escalation);

            }

            // The scenario results (the cash flow) are queued every time, whatever the source.
            UnitOfWork.ScheduleCalculation(
                fact.ProjectId, ScheduledCalculationType.CashFlow);
        }
    }
}
