/*
 * Marks a metric as added. The project id and metric are stored through MetricRelatedFact, with no
 * state of its own.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricAdded : MetricRelatedFact
    {
        public MetricAdded(Guid projectId, IMetricDomainModel metric) : base(projectId, metric)
        {
        }
    }
}
