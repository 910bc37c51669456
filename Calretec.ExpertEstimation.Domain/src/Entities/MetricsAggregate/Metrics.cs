/*
 * Holds a project's metrics in a private list that callers read as an enumerable and replace
 * wholesale through ReplaceMetrics. Protobuf goes through a surrogate, and the JSON-marked
 * constructor takes only the project id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate
{
    #region Data
    [ProtoContract(Surrogate = typeof(MetricsSurrogate))]
    public class Metrics : OneToOneAggregateOfAProject
    {
        private readonly List<IMetric> _items = new List<IMetric>();

        public Metrics() { }
        
        [JsonConstructor]
        public Metrics(Guid projectId) : base(projectId)
        {
        }
        
        /// <summary>
        /// Accepts concrete Metric instances, whereas ReplaceMetrics takes any IMetric; a null
        /// sequence here leaves the list empty.
        /// </summary>
        public Metrics(Guid projectId, IEnumerable<Metric> metrics) : base(projectId)
        {
            if (metrics == null) { return;}

            _items.AddRange(metrics);
        }
        
        public IEnumerable<IMetric> Items => _items;
        
        public void ReplaceMetrics(IEnumerable<IMetric> metrics)
        {
            // Clear followed by AddRange replaces the whole set; metrics are not merged with the
            // existing ones.
            _items.Clear();
            _items.AddRange(metrics);
        }
    }
    #endregion
}
