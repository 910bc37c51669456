/*
 * Records a single pasted metric. It derives straight from ProjectRelatedFact and keeps its own
 * publicly settable Metric instead of reusing MetricRelatedFact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Models.Metrics;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricPasted : ProjectRelatedFact
    {
        public MetricPasted(Guid projectId, IMetricDomainModel metric) : base(projectId)
        {
            Metric = metric;
        }

        public IMetricDomainModel Metric { get; set; }
    }
}
