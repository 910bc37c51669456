/*
 * Signals that metrics in a project were updated. It carries only the project id and no metric
 * details.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricUpdated : ProjectRelatedFact
    {
        public MetricUpdated(Guid projectId) : base(projectId)
        {
        }
    }
}
