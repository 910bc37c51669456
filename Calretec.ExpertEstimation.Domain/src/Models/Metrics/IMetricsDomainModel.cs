/*
 * A collection of metrics, read through Items and changed only through ReplaceMetrics.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public interface IMetricsDomainModel
    {
        IEnumerable<IMetricDomainModel> Items { get; }

        void ReplaceMetrics(IEnumerable<IMetricDomainModel> items);
    }
}
