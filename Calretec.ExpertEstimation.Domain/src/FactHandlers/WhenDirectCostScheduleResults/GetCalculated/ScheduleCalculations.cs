/*
 * Schedules the calculations that depend on direct cost schedule results. Estimated costs and cash
 * flow resource usage are always queued, metrics only when the project has any, and code
 * allocation last. In between, the escalation check decides whether the chain goes through
 * escalation, with a pre-escalation code allocation for the active scenario's code set, or
 * straight to the cash flow.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostScheduleResults.GetCalculated
{
    using Facts.DirectCostSchedule;
    using Checks.Escalation;
    using Services.Controller.Metrics;
    using Enums;
    using Interfaces;
    using System.Linq;

    public class ScheduleCalculations : EventHandlerBase, IHandle<DirectCostScheduleResultsCalculated>
    {
        private readonly IMetricsControllerService _metricControllerService;

        public ScheduleCalculations(IUnitOfWork unitOfWork, IMetricsControllerService metricControllerService)
            :base(unitOfWork)
        {
            _metricControllerService = metricControllerService;
        }

        public void Handle(DirectCostScheduleResultsCalculated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.EstimatedCosts);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage);

            // Metrics are recalculated only if at least one metric exists for the project.
            if (_metricControllerService.GetForRead(fact.ProjectId).Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics);
            }

            var checkInfo = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(checkInfo);

            // Escalation needs both the setting and an active cash flow scenario. If either is
            // missing, the cash flow is scheduled directly instead.
            if (checkInfo.EscalationIsEnabled && checkInfo.HasActiveCashFlowScenario)
            {
                // If the active scenario has no code set, escalation is still scheduled but the
                // pre-escalation code allocation is not.
                if (checkInfo.ActiveCashFlowScenarioCodeSetId.HasValue)
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.PreEscalationCodeAllocation,
                        new[] { checkInfo.ActiveCashFlowScenarioCodeSetId.Value });
                }

                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Escalation);
            }
            else
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            // Scheduled in both branches, with no code set filter.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation);
        }
    }
}
