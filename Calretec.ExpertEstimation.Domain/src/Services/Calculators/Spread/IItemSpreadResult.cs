/*
 * Holds the spread result for one item. This includes amounts allocated from each pool, split by
 * resource type, with separate maps for specific allocations keyed by Guid, plus overhead and
 * hidden units and carbon factors. Each allocation map has a matching read-only total. Sell totals
 * and rates come in calculated and rounded pairs, with a read-only rounded variance beside them.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public interface IItemSpreadResult
    {
        bool HasNomination { get; set; }
        decimal Quantity { get; set; }

        /// <summary>
        /// Values are nullable per resource type, so a type can be present with no amount.
        /// </summary>
        IDictionary<ResourceType, decimal?> AllocatedOverhead { get; set; }
        /// <summary>
        /// Specific allocations add an outer Guid key in front of the resource type map.
        /// </summary>
        IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificallyAllocatedOverhead { get; set; }
        IDictionary<ResourceType, decimal?> AllocatedHiddenItems { get; set; }
        IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificallyAllocatedHiddenItems { get; set; }
        IDictionary<ResourceType, decimal?> AllocatedRiskAndOpportunity { get; set; }
        IDictionary<ResourceType, decimal?> AllocatedPremarginAdjustment { get; set; }

        IDictionary<ResourceType, decimal?> AllocatedMargin { get; set; }  
        IDictionary<ResourceType, decimal?> AllocatedMarginFromResourcesWithSellRates { get; set; }
        IDictionary<ResourceType, decimal?> AllocatedSpecificExtraMargin { get; set; }
        IDictionary<ResourceType, decimal?> AllocatedSpecificOverrideMargin { get; set; }
        
        IDictionary<ResourceType, decimal?> AllocatedPostmarginAdjustments { get; set; }

        /// <summary>
        /// Units are keyed by resource type and then by a string, while carbon factors use a Guid
        /// at the inner level.
        /// </summary>
        IDictionary<ResourceType, IDictionary<string, decimal>> OverheadUnits { get; set; }
        IDictionary<ResourceType, IDictionary<Guid, decimal>> OverheadCarbonFactors { get; set; }
        /// <summary>
        /// The specifically allocated forms put the Guid first, then the resource type, then the
        /// unit or factor key.
        /// </summary>
        IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> OverheadUnitsSpecificallyAllocated { get; set; }
        IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>> OverheadCarbonFactorsSpecificallyAllocated { get; set; }
        IDictionary<ResourceType, IDictionary<string, decimal>> HiddenUnits { get; set; }
        IDictionary<ResourceType, IDictionary<Guid, decimal>> HiddenCarbonFactors { get; set; }
        IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> HiddenUnitsSpecificallyAllocated { get; set; }
        IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>> HiddenCarbonFactorsSpecificallyAllocated { get; set; }

        /// <summary>
        /// Each allocation map above has a getter-only total here, so no total can be assigned
        /// through this interface.
        /// </summary>
        decimal AllocatedOverheadTotal { get; }
        decimal SpecificallyAllocatedOverheadTotal { get; }
        decimal AllocatedHiddenItemsTotal { get; }
        decimal SpecificallyAllocatedHiddenItemsTotal { get; }
        decimal AllocatedRiskAndOpportunityTotal { get; }
        decimal AllocatedPremarginAdjustmentTotal { get; }

        decimal AllocatedMarginTotal { get; }
        decimal AllocatedMarginFromResourcesWithSellRatesTotal { get; }

        decimal AllocatedSpecificExtraMarginTotal { get; }
        decimal AllocatedSpecificOverrideMarginTotal { get; }

        decimal AllocatedPostmarginAdjustmentsTotal { get; }
        decimal AllocatedTotal { get; }

        /// <summary>
        /// Calculated and rounded figures are held separately and both are settable, so the
        /// unrounded values stay available after rounding.
        /// </summary>
        decimal CalculatedSellTotal { get; set; }
        decimal CalculatedSellRate { get; set; }

        decimal RoundedSellTotal { get; set; }
        decimal RoundedSellRate { get; set; }

        decimal RoundedTotalVariance { get; }
    }
}
