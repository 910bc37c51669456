/*
 * Reacts to an EstimatedCostsResultsCalculated fact by scheduling follow-on calculations for the
 * project. Project margins are scheduled every time, and metrics only when the metrics controller
 * service returns any metrics for the project.
 */
using Calretec.ExpertEstimation.Domain.Facts.EstimatedCosts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEstimatedCosts.GetCalculated
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<EstimatedCostsResultsCalculated>
    {
        private readonly IMetricsControllerService _metricsControllerService;

        public ScheduleCalculations(IUnitOfWork unitOfWork, IMetricsControllerService metricsControllerService)
            : base(unitOfWork)
        {
            _metricsControllerService = metricsControllerService;
        }

        public void Handle(EstimatedCostsResultsCalculated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ProjectMargins, false);

            var metrics = _metricsControllerService.GetForRead(fact.ProjectId);
            // An empty metrics sequence skips the Metrics calculation, leaving ProjectMargins as
            // the only calculation scheduled by this handler.
            if (metrics.Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics, false);
            }
        }
    }
}
