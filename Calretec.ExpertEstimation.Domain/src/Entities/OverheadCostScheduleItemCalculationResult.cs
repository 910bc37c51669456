/*
 * Holds the calculated figures for one overhead cost schedule item. It extends the shared cost
 * schedule item result only with a compiled formula typed to the overhead calculation context. The
 * short constructor is for new results, and the JSON constructor restores every persisted total,
 * usage map and reference through the base. The formula is not serialized and must be set again
 * after loading.
 */
namespace Calretec.ExpertEstimation.Domain.Entities {

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Newtonsoft.Json;
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Dtos;
    using Calretec.ExpertEstimation.Utils;
    using Calretec.ExpertEstimation.Domain.CalculationContexts;

    public class OverheadCostScheduleItemCalculationResult : CostScheduleItemCalculationResult, IOverheadCostScheduleItemCalculationResult {

        /// <summary>
        /// Forwards only identity, type, state and quantity to the base; the totals come from
        /// whatever that base overload sets.
        /// </summary>
        public OverheadCostScheduleItemCalculationResult(Guid id, int lineNumber, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? quantity)
            : base(id, lineNumber, itemType, itemState, quantity) {
        }

        /// <summary>
        /// Used by Newtonsoft.Json on load. It has no body, because every stored value, including
        /// the excluded flag and the sell-rate total, belongs to the base.
        /// </summary>
        [JsonConstructor]
        public OverheadCostScheduleItemCalculationResult(Guid id, int lineNumber, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? quantity, bool isSummation, bool isEffectivelyExcluded, decimal? estimatedTotal, decimal? estimatedRate, decimal? costEstimateEstimatedTotal, decimal? costEstimateEstimatedRate, IDictionary<ResourceType, decimal?> resourceTypeTotals, IDictionary<ResourceType, decimal?> resourceTypeCostEstimateTotals, ResourceUsage costEstimateResourceUsage, ResourceUsage resourceUsage, MatrixItemUsage matrixItemUsage, ICostEstimateCalculationResult costEstimateCalculationResult, Range<int>[] referencedLines, Dictionary<string, ReferencedDefineDto> referencedDefines, decimal? estimatedTotalExcludingResourcesWithSellRates)
            : base(id, lineNumber, itemType, itemState, quantity, isSummation, isEffectivelyExcluded, estimatedTotal, estimatedRate, costEstimateEstimatedTotal, costEstimateEstimatedRate, resourceTypeTotals, resourceTypeCostEstimateTotals, costEstimateResourceUsage, resourceUsage, matrixItemUsage, costEstimateCalculationResult, referencedLines, referencedDefines, estimatedTotalExcludingResourcesWithSellRates) {
        }

        /// <summary>
        /// Ignored by JSON, so a loaded result has no formula until one is assigned.
        /// </summary>
        [JsonIgnore]
        public IFormula<OverheadCostScheduleItemCalculationContext> CompiledFormula { get; set; }
    }
}
