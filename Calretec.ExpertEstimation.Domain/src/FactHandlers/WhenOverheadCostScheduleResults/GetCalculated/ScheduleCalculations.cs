/*
 * Schedules the follow-up calculations for a project after its overhead cost schedule results are
 * calculated. It schedules the overhead cost schedule calculation itself, and metrics only when
 * the project has any. It then schedules either escalation, preceded by code allocation when the
 * active cash flow scenario names a code set, or estimated costs, depending on the escalation
 * check.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostScheduleResults.GetCalculated
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<OverheadCostScheduleResultsCalculated>
    {
        private readonly IMetricsControllerService _metricsControllerService;

        public ScheduleCalculations(
            IUnitOfWork unitOfWork,
            IMetricsControllerService metricsControllerService)
            : base(unitOfWork)
        {
            _metricsControllerService = metricsControllerService;
        }

        public void Handle(OverheadCostScheduleResultsCalculated fact)
        {
            UnitOfWork.ScheduleCalculation(
                fact.ProjectId,
                ScheduledCalculationType.OverheadCostSchedule);

            // Metrics are scheduled only when GetForRead returns at least one metric for the
            // project.
            if (_metricsControllerService.GetForRead(fact.ProjectId).Any())
            {
                UnitOfWork.ScheduleCalculation(
                    fact.ProjectId,
                    ScheduledCalculationType.Metrics);
            }

            var evaluator = new CanEscalationBeCalculated(fact.ProjectId);

            // The check runs before any of the evaluator's flags are read below.
            DomainChecks.Check(evaluator);

            // Escalation needs both escalation enabled and an active cash flow scenario. If either
            // is missing, estimated costs are scheduled instead of escalation.
            if (evaluator.EscalationIsEnabled && evaluator.HasActiveCashFlowScenario)
            {
                // (optional) De-cascade code sets
                if (evaluator.ActiveCashFlowScenarioCodeSetId.HasValue)
                {
                    // The code allocation is limited to the single code set of the active
                    // scenario.
                    UnitOfWork.ScheduleCalculation(
                        fact.ProjectId,
                        ScheduledCalculationType.CodeAllocation,
                        new[] { evaluator.ActiveCashFlowScenarioCodeSetId.Value });
                }

                // Escalation results
                UnitOfWork.ScheduleCalculation(
                    fact.ProjectId,
                    ScheduledCalculationType.Escalation);
            }
            else
            {
                // Job costing results
                UnitOfWork.ScheduleCalculation(
                    fact.ProjectId,
                    ScheduledCalculationType.EstimatedCosts);
            }

            UnitOfWork.ScheduleCalculation(
                fact.ProjectId,
                ScheduledCalculationType.OverheadCostSchedule);
        }
    }
}
