/*
 * Marks a change to a metric's result type. It takes the concrete MetricDomainModel and passes it
 * on to MetricRelatedFact.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricResultTypeChanged : MetricRelatedFact
    {
        public MetricResultTypeChanged(Guid projectId, Models.Metrics.MetricDomainModel metric) : base(projectId, metric)
        { }
    }
}
