/*
 * Holds one schedule item's spread and margin figures per resource type, set by the constructor
 * and read back through get-only properties. Any dictionary argument left out or passed as null
 * becomes a new empty dictionary, so every dictionary property is non-null once constructed.
 * SellTotal stays null unless it is given, and it can be changed later.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels
{
    public class CostScheduleItemSpreadResultCalculationModel : ICostScheduleItemSpreadResultCalculationModel
    {
        /// <summary>
        /// Dictionaries that are passed in are stored as the same instances, not copies, so later
        /// changes the caller makes through its own reference show up in this model, and the other
        /// way round.
        /// </summary>
        public CostScheduleItemSpreadResultCalculationModel(
            Guid id,
            IDictionary<ResourceType, decimal> hiddenItemSpreadTotalValue = default,
            IDictionary<ResourceType, decimal> overheadSpreadTotalValue = default,
            IDictionary<ResourceType, decimal> riskAndOpportunitySpreadTotalValue = default,
            IDictionary<ResourceType, decimal> preMarginAdjustmentSpreadTotalValue = default,
            IDictionary<ResourceType, decimal> marginSpreadTotalValue = default,
            IDictionary<ResourceType, decimal> postMarginAdjustmentTotalValue = default,
            IDictionary<ResourceType, decimal?> allocatedMargin = default,
            IDictionary<ResourceType, decimal?> allocatedMarginFromResourcesWithSellRates = default,
            IDictionary<ResourceType, decimal?> allocatedSpecificExtraMargin = default,
            IDictionary<ResourceType, decimal?> allocatedSpecificOverrideMargin = default,
            decimal? sellTotal = default)
        {
            Id = id;
            // The four allocated-margin maps take nullable values, so a resource type can be
            // present with no amount, which is not the same as being absent from the map.
            AllocatedMargin = allocatedMargin ?? new Dictionary<ResourceType, decimal?>();
            AllocatedMarginFromResourcesWithSellRates = allocatedMarginFromResourcesWithSellRates ?? new Dictionary<ResourceType, decimal?>();
            AllocatedSpecificExtraMargin = allocatedSpecificExtraMargin ?? new Dictionary<ResourceType, decimal?>();
            AllocatedSpecificOverrideMargin = allocatedSpecificOverrideMargin ?? new Dictionary<ResourceType, decimal?>();
            
            // The spread totals hold non-nullable amounts, so a resource type with no spread is
            // simply missing from these maps rather than stored as null.
            HiddenItemSpreadTotalValue = hiddenItemSpreadTotalValue ?? new Dictionary<ResourceType, decimal>();
            OverheadSpreadTotalValue = overheadSpreadTotalValue ?? new Dictionary<ResourceType, decimal>();
            RiskAndOpportunitySpreadTotalValue = riskAndOpportunitySpreadTotalValue ?? new Dictionary<ResourceType, decimal>();
            PreMarginAdjustmentSpreadTotalValue = preMarginAdjustmentSpreadTotalValue ?? new Dictionary<ResourceType, decimal>();
            MarginSpreadTotalValue = marginSpreadTotalValue ?? new Dictionary<ResourceType, decimal>();
            PostMarginAdjustmentTotalValue = postMarginAdjustmentTotalValue ?? new Dictionary<ResourceType, decimal>();
            SellTotal = sellTotal;
        }

        public Guid Id { get; }
        
        public IDictionary<ResourceType, decimal?> AllocatedMargin { get; }
        public IDictionary<ResourceType, decimal?> AllocatedMarginFromResourcesWithSellRates { get; }
        public IDictionary<ResourceType, decimal?> AllocatedSpecificExtraMargin { get; }
        public IDictionary<ResourceType, decimal?> AllocatedSpecificOverrideMargin { get; }

        public IDictionary<ResourceType, decimal> HiddenItemSpreadTotalValue { get; }
        public IDictionary<ResourceType, decimal> OverheadSpreadTotalValue { get; }
        public IDictionary<ResourceType, decimal> RiskAndOpportunitySpreadTotalValue { get; }
        public IDictionary<ResourceType, decimal> PreMarginAdjustmentSpreadTotalValue { get; }
        public IDictionary<ResourceType, decimal> MarginSpreadTotalValue { get; }
        public IDictionary<ResourceType, decimal> PostMarginAdjustmentTotalValue { get; }
        
        /// <summary>
        /// This is the only settable member, so the sell total can be filled in or replaced after
        /// construction; the dictionaries cannot be replaced, although their contents can still be
        /// changed.
        /// </summary>
        public decimal? SellTotal { get; set; }
    }
}
