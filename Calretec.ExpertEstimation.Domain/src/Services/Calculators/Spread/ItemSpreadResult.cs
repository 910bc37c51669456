/*
 * Holds the result of spreading one item's costs and emissions. Amounts allocated to the item are
 * kept per resource type, in general maps and in maps keyed first by a Guid. Overhead and hidden
 * items also carry unit and carbon-factor maps. The constructor creates every map empty, so the
 * total properties can sum them right away. Each total is recomputed on every read, and
 * AllocatedTotal combines them. Sell totals and rates are assigned from outside, and the variance
 * is derived from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class ItemSpreadResult : IItemSpreadResult
    {
        /// <summary>
        /// Setters replace whole maps, so any map assigned later must be non-null for the total
        /// getters to read it.
        /// </summary>
        public ItemSpreadResult()
        {
            //distribution
            AllocatedHiddenItems = new Dictionary<ResourceType, decimal?>();
            // Specifically allocated maps nest resource-type amounts under a Guid key, and their
            // totals flatten both levels.
            SpecificallyAllocatedHiddenItems = new Dictionary<Guid, IDictionary<ResourceType, decimal?>>();
            AllocatedOverhead = new Dictionary<ResourceType, decimal?>();
            SpecificallyAllocatedOverhead = new Dictionary<Guid, IDictionary<ResourceType, decimal?>>();
            AllocatedRiskAndOpportunity = new Dictionary<ResourceType, decimal?>();
            AllocatedPremarginAdjustment = new Dictionary<ResourceType, decimal?>();
            AllocatedMargin = new Dictionary<ResourceType, decimal?>();
            AllocatedMarginFromResourcesWithSellRates = new Dictionary<ResourceType, decimal?>();
            AllocatedSpecificExtraMargin = new Dictionary<ResourceType, decimal?>();
            AllocatedSpecificOverrideMargin = new Dictionary<ResourceType, decimal?>();
            AllocatedPostmarginAdjustments = new Dictionary<ResourceType, decimal?>();

            //emission
            HiddenUnits = new Dictionary<ResourceType, IDictionary<string, decimal>>();
            // Emission maps hold non-nullable decimals keyed by a string for units or a Guid for
            // carbon factors. No total in this class reads them.
            HiddenCarbonFactors = new Dictionary<ResourceType, IDictionary<Guid, decimal>>();
            HiddenUnitsSpecificallyAllocated = new Dictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>();
            HiddenCarbonFactorsSpecificallyAllocated = new Dictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>>();
            OverheadUnits = new Dictionary<ResourceType, IDictionary<string, decimal>>();
            OverheadCarbonFactors = new Dictionary<ResourceType, IDictionary<Guid, decimal>>();
            OverheadUnitsSpecificallyAllocated = new Dictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>();
            OverheadCarbonFactorsSpecificallyAllocated = new Dictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>>();
        }

        //distribution
        public bool HasNomination { get; set; }
        public decimal Quantity { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedOverhead { get; set; }
        public IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificallyAllocatedOverhead { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedHiddenItems { get; set; }
        public IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificallyAllocatedHiddenItems { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedRiskAndOpportunity { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedPremarginAdjustment { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedMargin { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedMarginFromResourcesWithSellRates { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedSpecificExtraMargin { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedSpecificOverrideMargin { get; set; }
        public IDictionary<ResourceType, decimal?> AllocatedPostmarginAdjustments { get; set; }

        //emission
        public IDictionary<ResourceType, IDictionary<string, decimal>> OverheadUnits { get; set; }
        public IDictionary<ResourceType, IDictionary<Guid, decimal>> OverheadCarbonFactors { get; set; }
        public IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> OverheadUnitsSpecificallyAllocated { get; set; }
        public IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>> OverheadCarbonFactorsSpecificallyAllocated { get; set; }
        public IDictionary<ResourceType, IDictionary<string, decimal>> HiddenUnits { get; set; }
        public IDictionary<ResourceType, IDictionary<Guid, decimal>> HiddenCarbonFactors { get; set; }
        public IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> HiddenUnitsSpecificallyAllocated { get; set; }
        public IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>> HiddenCarbonFactorsSpecificallyAllocated { get; set; }

        //distribution
        public decimal AllocatedOverheadTotal { get => AllocatedOverhead.Values.Sum() ?? 0; }
        /// <summary>
        /// SelectMany merges the inner maps of every Guid. For example, {Labour: 5} and {Labour: 3,
        /// Material: 2} under two Guids give 10.
        /// </summary>
        public decimal SpecificallyAllocatedOverheadTotal { get => SpecificallyAllocatedOverhead.SelectMany(i => i.Value).Select(i => i.Value).Sum() ?? 0; }
        public decimal AllocatedHiddenItemsTotal { get => AllocatedHiddenItems.Values.Sum() ?? 0; }
        public decimal SpecificallyAllocatedHiddenItemsTotal { get => SpecificallyAllocatedHiddenItems.SelectMany(i => i.Value).Select(i => i.Value).Sum() ?? 0; }
        public decimal AllocatedRiskAndOpportunityTotal { get => AllocatedRiskAndOpportunity.Values.Sum() ?? 0; }
        public decimal AllocatedPremarginAdjustmentTotal { get => AllocatedPremarginAdjustment.Values.Sum() ?? 0; }
        public decimal AllocatedMarginTotal { get => AllocatedMargin.Values.Sum() ?? 0; }
        public decimal AllocatedMarginFromResourcesWithSellRatesTotal { get => AllocatedMarginFromResourcesWithSellRates.Values.Sum() ?? 0; }
        public decimal AllocatedSpecificExtraMarginTotal { get => AllocatedSpecificExtraMargin.Values.Sum() ?? 0; }
        public decimal AllocatedSpecificOverrideMarginTotal { get => AllocatedSpecificOverrideMargin.Values.Sum() ?? 0; }
        public decimal AllocatedPostmarginAdjustmentsTotal { get => AllocatedPostmarginAdjustments.Values.Sum() ?? 0; }
        /// <summary>
        /// The two specific margin totals are not added here directly. Only the one chosen by
        /// SpecificMarginTotal is included, so exactly one of them counts.
        /// </summary>
        public decimal AllocatedTotal { get => AllocatedHiddenItemsTotal + SpecificallyAllocatedHiddenItemsTotal + AllocatedOverheadTotal + SpecificallyAllocatedOverheadTotal + AllocatedRiskAndOpportunityTotal + AllocatedPremarginAdjustmentTotal + AllocatedMarginTotal + AllocatedMarginFromResourcesWithSellRatesTotal + AllocatedPostmarginAdjustmentsTotal + SpecificMarginTotal; }
        /// <summary>
        /// The override margin wins as soon as any entry has a value, even 0. For example, override
        /// {Labour: 0} with extra {Labour: 50} gives 0. If the override map is empty or all null,
        /// the extra margin total is used.
        /// </summary>
        private decimal SpecificMarginTotal { get => AllocatedSpecificOverrideMargin.Any(m => m.Value.HasValue) ? AllocatedSpecificOverrideMarginTotal : AllocatedSpecificExtraMarginTotal; }
        /// <summary>
        /// The calculated and rounded sell figures are plain values set by the caller and are not
        /// derived from the allocations here.
        /// </summary>
        public decimal CalculatedSellTotal { get; set; }
        public decimal CalculatedSellRate { get; set; }
        public decimal RoundedSellTotal { get; set; }
        public decimal RoundedSellRate { get; set; }
        /// <summary>
        /// The result is positive when rounding raised the total. For example, a rounded 1000 minus
        /// a calculated 987.65 gives 12.35, and a rounded 980 gives -7.65.
        /// </summary>
        public decimal RoundedTotalVariance { get => RoundedSellTotal - CalculatedSellTotal; }
    }
}
