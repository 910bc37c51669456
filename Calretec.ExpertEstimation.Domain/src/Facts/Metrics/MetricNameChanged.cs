/*
 * Marks a change to a metric's name. It takes the concrete MetricDomainModel and passes it on to
 * MetricRelatedFact.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricNameChanged : MetricRelatedFact
    {
        public MetricNameChanged(Guid projectId, Models.Metrics.MetricDomainModel metric) : base(projectId, metric)
        { }
    }
}
