/*
 * Marks a change to a metric's description. The constructor takes only the concrete
 * MetricDomainModel, a narrower type than the base's interface parameter.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricDescriptionChanged : MetricRelatedFact
    {
        public MetricDescriptionChanged(Guid projectId, Models.Metrics.MetricDomainModel metric) : base(projectId, metric)
        {
        }
    }
}
