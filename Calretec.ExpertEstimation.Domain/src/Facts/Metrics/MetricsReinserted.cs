/*
 * Records metrics reinserted into a project. A null list is rejected at construction, so Metrics
 * starts out non-null.
 */
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricsReinserted : ProjectRelatedFact
    {
        public MetricsReinserted(Guid projectId, List<IMetricDomainModel> metrics) : base(projectId)
        {
            if (metrics == null)
            {
                throw new ArgumentNullException(nameof(metrics));
            }

            // ToArray makes a new array, so adding to or removing from the caller's list
            // afterwards does not change this fact.
            Metrics = metrics.ToArray();
        }

        public IMetricDomainModel[] Metrics { get; set; }
    }
}
