/*
 * Handles a CodesUpdated fact by scheduling recalculations on the unit of work. Code allocation is
 * scheduled for the updated code set every time. Cash-flow resource usage and cash flow are
 * scheduled only when the escalation check allows them for that code set. A metrics calculation is
 * added only when the project has metrics.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsUpdated
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<CodesUpdated>
    {
        private readonly IMetricsControllerService _metricsControllerService;

        public ScheduleCalculations(IUnitOfWork unitOfWork, IMetricsControllerService metricsControllerService) : base(unitOfWork)
        {
            _metricsControllerService = metricsControllerService;
        }

        public void Handle(CodesUpdated fact)
        {
            var canEscalationBeCalculated = new CanEscalationBeCalculated(fact.ProjectId);
            DomainChecks.Check(canEscalationBeCalculated);

            // This is the same three-part test as on removal: escalation enabled, an active
            // cash-flow scenario, and that scenario using this code set.
            if (canEscalationBeCalculated.EscalationIsEnabled
                && canEscalationBeCalculated.HasActiveCashFlowScenario 
                && canEscalationBeCalculated.ActiveCashFlowScenarioCodeSetId == fact.CodeSetId)
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage, new[] { fact.CodeSetId });
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlow);
            }

            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation, new[] { fact.CodeSetId });

            // GetForRead returns the project's metrics. If it returns none, Any is false and no
            // metrics calculation is scheduled.
            if (_metricsControllerService.GetForRead(fact.ProjectId).Any())
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics);
        }
    }
}
