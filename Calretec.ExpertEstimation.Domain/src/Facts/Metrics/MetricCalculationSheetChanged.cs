/*
 * Marks a change to a metric's calculation sheet. The project id and metric are handed straight to
 * MetricRelatedFact.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricCalculationSheetChanged : MetricRelatedFact
    {
        public MetricCalculationSheetChanged(Guid projectId, IMetricDomainModel metric) : base(projectId, metric)
        { }
    }
}
