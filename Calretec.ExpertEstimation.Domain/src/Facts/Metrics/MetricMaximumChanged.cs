/*
 * Marks a change to a metric's maximum. It takes the concrete MetricDomainModel and passes it on
 * to MetricRelatedFact.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricMaximumChanged : MetricRelatedFact
    {
        public MetricMaximumChanged(Guid projectId, Models.Metrics.MetricDomainModel metric) : base(projectId, metric)
        {
        }
    }
}
