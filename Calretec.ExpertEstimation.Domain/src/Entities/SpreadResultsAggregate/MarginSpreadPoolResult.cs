/*
 * Result of spreading one margin pool, held as amounts per resource type. It keeps the regular
 * spread amount, the specific-allocation amount and the specific-allocation amounts broken down by
 * source Id, plus four nullable per-type margin figures. Totals are not stored; each read merges
 * the regular and specific lookups and sums them. TotalValuePerResourceType is marked ProtoIgnore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    [ProtoContract(Surrogate = typeof(MarginSpreadPoolResultSurrogate))]
    public class MarginSpreadPoolResult : IMarginSpreadPoolResult, IGetPersisted
    {
        /// <summary>
        /// Starts every dictionary empty, so a new instance can be read and filled without null
        /// checks.
        /// </summary>
        public MarginSpreadPoolResult()
        {
            RegularSpreadValue = new Dictionary<ResourceType, decimal>();
            SpecificAllocationValue = new Dictionary<ResourceType, decimal>();
            SpecificAllocationValueBySourceId =
                new Dictionary<Guid, IDictionary<ResourceType, decimal?>>();
            AllocatedMargin = new Dictionary<ResourceType, decimal?>();
            AllocatedMarginFromResourcesWithSellRates = new Dictionary<ResourceType, decimal?>();
            AllocatedSpecificExtraMargin = new Dictionary<ResourceType, decimal?>();
            AllocatedSpecificOverrideMargin = new Dictionary<ResourceType, decimal?>();
        }

        /// <summary>
        /// Json.NET restore path. The passed dictionaries are stored as they are, with no copying
        /// and no replacement of null by an empty dictionary.
        /// </summary>
        [JsonConstructor]
        public MarginSpreadPoolResult(IDictionary<ResourceType, decimal> regularSpreadValue,
            IDictionary<ResourceType, decimal> specificAllocationValue,
            IDictionary<Guid, IDictionary<ResourceType, decimal?>>
                specificAllocationValueBySourceId, IDictionary<ResourceType, decimal?> allocatedMargin, IDictionary<ResourceType, decimal?> allocatedMarginFromResourcesWithSellRates, IDictionary<ResourceType, decimal?> allocatedSpecificExtraMargin, IDictionary<ResourceType, decimal?> allocatedSpecificOverrideMargin)
        {
            RegularSpreadValue = regularSpreadValue;
            SpecificAllocationValue = specificAllocationValue;
            SpecificAllocationValueBySourceId =
                specificAllocationValueBySourceId;
            AllocatedMargin = allocatedMargin;
            AllocatedMarginFromResourcesWithSellRates = allocatedMarginFromResourcesWithSellRates;
            AllocatedSpecificExtraMargin = allocatedSpecificExtraMargin;
            AllocatedSpecificOverrideMargin = allocatedSpecificOverrideMargin;
        }

        /// <summary>
        /// Nullable values allow a resource type to be present as a key with no margin figure,
        /// which is different from the key being absent.
        /// </summary>
        public IDictionary<ResourceType, decimal?> AllocatedMargin { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedMarginFromResourcesWithSellRates { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedSpecificOverrideMargin { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedSpecificExtraMargin { get; set; }
        public IDictionary<ResourceType, decimal> RegularSpreadValue { get; set; }
        public IDictionary<ResourceType, decimal> SpecificAllocationValue { get; set; }

        /// <summary>
        /// The outer key is the source Id. The inner values are nullable, unlike those in
        /// SpecificAllocationValue, and this breakdown feeds neither total.
        /// </summary>
        public IDictionary<Guid, IDictionary<ResourceType, decimal?>>
            SpecificAllocationValueBySourceId { get; set; }

        /// <summary>
        /// Recomputed on every read from the regular and specific lookups only. None of the four
        /// margin dictionaries contribute to it.
        /// </summary>
        [ProtoIgnore]
        public IDictionary<ResourceType, decimal> TotalValuePerResourceType => new[] { RegularSpreadValue, SpecificAllocationValue }.MergeDecimalLookups();

        /// <summary>
        /// Each read repeats the merge behind TotalValuePerResourceType and then adds up its
        /// values.
        /// </summary>
        public decimal TotalValue => TotalValuePerResourceType.Values.Sum();
    }
}
