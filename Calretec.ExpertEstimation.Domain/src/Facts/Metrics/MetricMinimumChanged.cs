/*
 * Marks a change to a metric's minimum. It takes the concrete MetricDomainModel and passes it on
 * to MetricRelatedFact.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricMinimumChanged : MetricRelatedFact
    {
        public MetricMinimumChanged(Guid projectId, Models.Metrics.MetricDomainModel metric) : base(projectId, metric)
        {
        }
    }
}
