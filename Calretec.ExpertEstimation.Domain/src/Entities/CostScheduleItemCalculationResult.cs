/*
 * Holds the calculated figures for one cost schedule line: its position, type and state, quantity,
 * totals and rates, per-resource-type totals, resource and matrix usage, and the lines and defines
 * it references. There are two ways to build it. The short constructor makes a fresh result with
 * every collection created and every ResourceType pre-filled with null. The JsonConstructor
 * rebuilds a result from values Newtonsoft.Json has read, and keeps them as given. The class is
 * abstract, so instances always come from derived types.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.Utils;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    public abstract class CostScheduleItemCalculationResult : Entity, ICostScheduleItemCalculationResult
    {
        /// <summary>
        /// Fresh-result constructor. Totals and rates stay null and the flags stay false, while
        /// every collection is created so callers can write into them without null checks.
        /// </summary>
        protected CostScheduleItemCalculationResult(Guid id, int lineNumber, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? quantity)
        {
            this.Id = id;
            this.LineNumber = lineNumber;
            this.ItemType = itemType;
            this.ItemState = itemState;
            this.Quantity = quantity;
            // Each call to CreateResourceTypeValueSet builds a new dictionary, so the two totals
            // sets never share storage.
            this.ResourceTypeTotals = CreateResourceTypeValueSet();
            this.ResourceTypeCostEstimateTotals = CreateResourceTypeValueSet();
            this.ResourceUsage = new ResourceUsage();
            this.CostEstimateResourceUsage = new ResourceUsage();
            this.MatrixItemUsage = new MatrixItemUsage();
            this.ReferencedDefines = new Dictionary<string, ReferencedDefineDto>();
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing. FormulaError is not a
        /// parameter, so it is assigned afterwards through its public setter.
        /// </summary>
        [JsonConstructor]
        protected CostScheduleItemCalculationResult(Guid id, int lineNumber, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? quantity, bool isSummation, bool isEffectivelyExcluded,
            decimal? estimatedTotal, decimal? estimatedRate, decimal? costEstimateEstimatedTotal, decimal? costEstimateEstimatedRate, IDictionary<ResourceType, decimal?> resourceTypeTotals,
            IDictionary<ResourceType, decimal?> resourceTypeCostEstimateTotals, ResourceUsage costEstimateResourceUsage, ResourceUsage resourceUsage, MatrixItemUsage matrixItemUsage, ICostEstimateCalculationResult costEstimateCalculationResult,
            Range<int>[] referencedLines,
            Dictionary<string, ReferencedDefineDto> referencedDefines, decimal? estimatedTotalExcludingResourcesWithSellRates)
        {
            Id = id;
            LineNumber = lineNumber;
            ItemType = itemType;
            ItemState = itemState;
            IsSummation = isSummation;
            IsEffectivelyExcluded = isEffectivelyExcluded;
            Quantity = quantity;
            EstimatedTotal = estimatedTotal;
            EstimatedTotalExcludingResourcesWithSellRates = estimatedTotalExcludingResourcesWithSellRates;
            EstimatedRate = estimatedRate;
            CostEstimateEstimatedTotal = costEstimateEstimatedTotal;
            CostEstimateEstimatedRate = costEstimateEstimatedRate;
            // The per-type dictionaries, MatrixItemUsage, ReferencedLines and ReferencedDefines
            // are kept exactly as passed, so they are null when absent from the stored data.
            // Unlike the short constructor, nothing here fills in the ResourceType keys.
            ResourceTypeTotals = resourceTypeTotals;
            ResourceTypeCostEstimateTotals = resourceTypeCostEstimateTotals;
            MatrixItemUsage = matrixItemUsage;

            // Only the two ResourceUsage values fall back to empty instances, so code reading them
            // after deserialization never sees null.
            CostEstimateResourceUsage = costEstimateResourceUsage ?? new ResourceUsage();
            ResourceUsage = resourceUsage ?? new ResourceUsage();
            CostEstimateCalculationResult = costEstimateCalculationResult;

            ReferencedLines = referencedLines;
            ReferencedDefines = referencedDefines;
        }

        /// <summary>
        /// The JSON keys are deliberately short and are what stored data is matched against.
        /// Changing one stops previously serialized values from reaching the property.
        /// </summary>
        [JsonProperty("LN")]
        public int LineNumber { get; private set; }

        [JsonProperty("IT")]
        public CostScheduleItemType ItemType { get; private set; }

        [JsonProperty("IS")]
        public CostScheduleItemState ItemState { get; private set; }

        [JsonProperty("SUM")]
        public bool IsSummation { get; set; }
        
        [JsonProperty("IEE")]
        public bool IsEffectivelyExcluded { get; set; }

        [JsonProperty("Q")]
        public decimal? Quantity { get; set; }

        [JsonProperty("ET")]
        public decimal? EstimatedTotal { get; set; }

        [JsonProperty("ETERWSR")]
        public decimal? EstimatedTotalExcludingResourcesWithSellRates { get; set; }

        [JsonProperty("ER")]
        public decimal? EstimatedRate { get; set; }

        /// <summary>
        /// The private setter means only the constructors replace the dictionary, but its entries
        /// can still be changed through the returned reference.
        /// </summary>
        [JsonProperty("RTT")]
        public IDictionary<ResourceType, decimal?> ResourceTypeTotals { get; private set; }

        [JsonProperty("RTCET")]
        public IDictionary<ResourceType, decimal?> ResourceTypeCostEstimateTotals
        {
            get;
            private set;
        }

        [JsonProperty("CEET")]
        public decimal? CostEstimateEstimatedTotal { get; set; }

        [JsonProperty("CEER")]
        public decimal? CostEstimateEstimatedRate { get; set; }

        [JsonProperty("CERU")]
        public ResourceUsage CostEstimateResourceUsage
        {
            get;
            set;
        }

        [JsonProperty("RU")]
        public ResourceUsage ResourceUsage { get; private set; }

        [JsonProperty("MIU")]
        public MatrixItemUsage MatrixItemUsage { get; private set; }

        [JsonProperty("FE")]
        public string FormulaError { get; set; }

        [JsonProperty("CECR")]
        public ICostEstimateCalculationResult CostEstimateCalculationResult { get; set; }

        [JsonProperty("RL")]
        public Range<int>[] ReferencedLines { get; set; }

        [JsonProperty("RD")]
        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; private set; }

        /// <summary>
        /// Builds a dictionary with one key per ResourceType member, each mapped to null. If the
        /// enum has three members, the result has three null entries. Null stays distinct from a
        /// computed zero, and later writes can use the indexer without first adding keys.
        /// </summary>
        private static Dictionary<ResourceType, decimal?> CreateResourceTypeValueSet()
        {
            var types = Enum.GetValues(typeof(ResourceType));
            var dictionary = new Dictionary<ResourceType, decimal?>(types.Length);

            foreach (ResourceType type in types)
                dictionary.Add(type, null);

            return dictionary;
        }
    }
}
