/*
 * Holds an ordered list of metric models, filled at construction and replaceable wholesale; null
 * input counts as empty.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public class MetricsDomainModel : IMetricsDomainModel
    {
        private readonly List<IMetricDomainModel> _items = new List<IMetricDomainModel>();

        public MetricsDomainModel() { }

        public MetricsDomainModel(IEnumerable<IMetricDomainModel> items)
        {
            if (items != null) { _items.AddRange(items); }
        }

        public IEnumerable<IMetricDomainModel> Items => _items;

        /// <summary>
        /// Clears first, so only the new items remain; passing null leaves the list empty.
        /// </summary>
        public void ReplaceMetrics(IEnumerable<IMetricDomainModel> items)
        {
            _items.Clear();
            if (items != null) { _items.AddRange(items); }
        }
    }
}
