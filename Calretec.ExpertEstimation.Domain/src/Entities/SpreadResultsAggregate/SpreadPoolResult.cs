/*
 * Result of spreading one pool, held as amounts per resource type: the regular spread amount, the
 * specific-allocation amount, and the specific-allocation amounts broken down by source Id. Totals
 * are computed on each read from the first two lookups rather than stored. MarginSpreadPoolResult
 * has the same core shape with added margin lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    [ProtoContract(Surrogate = typeof(SpreadPoolResultSurrogate))]
    public class SpreadPoolResult : ISpreadPoolResult, IGetPersisted
    {
        /// <summary>
        /// Starts every dictionary empty, so a new instance can be read and filled without null
        /// checks.
        /// </summary>
        public SpreadPoolResult()
        {
            RegularSpreadValue = new Dictionary<ResourceType, decimal>();
            SpecificAllocationValue = new Dictionary<ResourceType, decimal>();
            SpecificAllocationValueBySourceId =
                new Dictionary<Guid, IDictionary<ResourceType, decimal?>>();
        }

        /// <summary>
        /// Json.NET restore path. The given dictionaries are stored directly without copying, so
        /// the caller and this object share them.
        /// </summary>
        [JsonConstructor]
        public SpreadPoolResult(IDictionary<ResourceType, decimal> regularSpreadValue,
            IDictionary<ResourceType, decimal> specificAllocationValue,
            IDictionary<Guid, IDictionary<ResourceType, decimal?>>
                specificAllocationValueBySourceId)
        {
            RegularSpreadValue = regularSpreadValue;
            SpecificAllocationValue = specificAllocationValue;
            SpecificAllocationValueBySourceId =
                specificAllocationValueBySourceId;
        }

        public IDictionary<ResourceType, decimal> RegularSpreadValue { get; set; }
        public IDictionary<ResourceType, decimal> SpecificAllocationValue { get; set; }

        /// <summary>
        /// Keyed by source Id with nullable inner values. This breakdown feeds neither total.
        /// </summary>
        public IDictionary<Guid, IDictionary<ResourceType, decimal?>>
            SpecificAllocationValueBySourceId { get; set; }

        [ProtoIgnore]
        public IDictionary<ResourceType, decimal> TotalValuePerResourceType => new[] { RegularSpreadValue, SpecificAllocationValue }.MergeDecimalLookups();

        /// <summary>
        /// Each read recomputes the merge behind TotalValuePerResourceType and then sums its
        /// values; if the merge yields no entries, the result is 0.
        /// </summary>
        public decimal TotalValue => TotalValuePerResourceType.Values.Sum();
    }
}
