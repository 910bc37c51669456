/*
 * Records metrics removed from a project. A null array throws ArgumentNullException, while a
 * non-null array is kept as the same reference.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricsRemoved : ProjectRelatedFact
    {
        public MetricsRemoved(Guid projectId, IMetricDomainModel[] metrics) : base(projectId)
        {
            if (metrics == null)
            {
                throw new ArgumentNullException(nameof(metrics));
            }

            Metrics = metrics;
        }

        public IMetricDomainModel[] Metrics { get; set; }
    }
}
