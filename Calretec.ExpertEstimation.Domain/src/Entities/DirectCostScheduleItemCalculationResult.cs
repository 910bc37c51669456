/*
 * Holds the calculated figures for one direct cost schedule item. It adds a hidden flag and a
 * compiled formula to the shared cost schedule item result. One constructor builds a fresh result
 * from identity, type, state, quantity and the hidden flag. The JSON constructor restores every
 * persisted total, usage map and reference, then hands them to the base. The compiled formula is
 * never serialized, so it must be assigned again after loading.
 */
namespace Calretec.ExpertEstimation.Domain.Entities {

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Newtonsoft.Json;
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
    using Calretec.ExpertEstimation.Dtos;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Domain.CalculationContexts;
    using Calretec.ExpertEstimation.Utils;

    public class DirectCostScheduleItemCalculationResult : CostScheduleItemCalculationResult,  IDirectCostScheduleItemCalculationResult {

        /// <summary>
        /// Passes only identity, type, state and quantity to the base, so every total and usage
        /// value is left to that base overload.
        /// </summary>
        public DirectCostScheduleItemCalculationResult(Guid id, int lineNumber, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? quantity, bool isHidden)
            : base(id, lineNumber, itemType, itemState, quantity) {
            IsHidden = isHidden;
        }

        /// <summary>
        /// Newtonsoft.Json builds restored instances through this overload, forwarding all stored
        /// values except the hidden flag to the base unchanged.
        /// </summary>
        [JsonConstructor]
        public DirectCostScheduleItemCalculationResult(Guid id, int lineNumber, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? quantity, bool isSummation, bool isEffectivelyExcluded, decimal? estimatedTotal, decimal? estimatedRate, decimal? costEstimateEstimatedTotal, decimal? costEstimateEstimatedRate, IDictionary<ResourceType, decimal?> resourceTypeTotals, IDictionary<ResourceType, decimal?> resourceTypeCostEstimateTotals, ResourceUsage costEstimateResourceUsage, ResourceUsage resourceUsage, MatrixItemUsage matrixItemUsage, ICostEstimateCalculationResult costEstimateCalculationResult, Range<int>[] referencedLines, Dictionary<string, ReferencedDefineDto> referencedDefines, bool isHidden, decimal? estimatedTotalExcludingResourcesWithSellRates)
            : base(id, lineNumber, itemType, itemState, quantity, isSummation, isEffectivelyExcluded, estimatedTotal, estimatedRate, costEstimateEstimatedTotal, costEstimateEstimatedRate, resourceTypeTotals, resourceTypeCostEstimateTotals, costEstimateResourceUsage, resourceUsage, matrixItemUsage, costEstimateCalculationResult, referencedLines, referencedDefines, estimatedTotalExcludingResourcesWithSellRates) {
            IsHidden = isHidden;
        }

        /// <summary>
        /// Stored under the key IH, so persisted data keeps that key even if the property is
        /// renamed; the private setter leaves the constructors as the only writers.
        /// </summary>
        [JsonProperty("IH")]
        public bool IsHidden { get; private set; }

        /// <summary>
        /// Excluded from JSON, so it is null on a deserialized result until a caller assigns it.
        /// </summary>
        [JsonIgnore]
        public IFormula<DirectCostScheduleItemCalculationContext> CompiledFormula { get; set; }
    }
}
