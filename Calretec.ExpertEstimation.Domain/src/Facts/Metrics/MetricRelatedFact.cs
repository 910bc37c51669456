/*
 * Shared base for facts about one metric. It stores the metric as an interface, settable only
 * within this class once the constructor has run.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricRelatedFact : ProjectRelatedFact
    {
        public MetricRelatedFact(Guid projectId, IMetricDomainModel metric) : base(projectId)
        {
            Metric = metric;
        }

        public IMetricDomainModel Metric { get; private set; }
    }
}
