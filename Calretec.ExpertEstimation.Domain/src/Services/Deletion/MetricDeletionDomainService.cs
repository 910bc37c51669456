using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    /// <summary>
    /// Removes metrics from a project and returns them, so the client can reinsert them on undo.
    /// </summary>
    public class MetricDeletionDomainService : DomainServiceThatWritesAggregates, IMetricDeletionDomainService
    {
        private readonly IMetricsControllerService _metricsControllerService;

        public MetricDeletionDomainService(IUnitOfWork unitOfWork, IMetricsControllerService metricsControllerService) : base(unitOfWork)
        {
            _metricsControllerService = metricsControllerService;
        }

        public RemoveMetricsResponse RemoveMetrics(Guid projectId, IEnumerable<Guid> ids)
        {
            // The project's metrics are loaded for write before the controller may remove any.
            var _ = _metricsControllerService.GetForWrite(projectId, UnitOfWork);
            var removedMetrics = _metricsControllerService.Remove(projectId, ids.ToArray());
            return new RemoveMetricsResponse(removedMetrics.Select(m => MetricsDtoTranslation.ToDto(m)).ToArray());
        }
    }
}
