/*
 * Declares the spread results for one cost schedule item, split by resource type across hidden
 * items, overhead, risk and opportunity, margin adjustments and allocated margins.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels
{
    public interface ICostScheduleItemSpreadResultCalculationModel
    {
        Guid Id { get; }

        /// <summary>
        /// The spread total maps use plain decimals, while the allocated margin maps below use
        /// nullable decimals, so a type can carry a null margin.
        /// </summary>
        IDictionary<ResourceType, decimal> HiddenItemSpreadTotalValue { get; }

        IDictionary<ResourceType, decimal> OverheadSpreadTotalValue { get; }

        IDictionary<ResourceType, decimal> RiskAndOpportunitySpreadTotalValue { get; }

        IDictionary<ResourceType, decimal> PreMarginAdjustmentSpreadTotalValue { get; }

        IDictionary<ResourceType, decimal> MarginSpreadTotalValue { get; }

        IDictionary<ResourceType, decimal> PostMarginAdjustmentTotalValue { get; }

        IDictionary<ResourceType, decimal?> AllocatedMargin { get; }

        IDictionary<ResourceType, decimal?> AllocatedMarginFromResourcesWithSellRates { get; }

        IDictionary<ResourceType, decimal?> AllocatedSpecificExtraMargin { get; }

        IDictionary<ResourceType, decimal?> AllocatedSpecificOverrideMargin { get; }

        /// <summary>
        /// SellTotal is the only settable member, so users of this interface can write it after the
        /// spread maps exist.
        /// </summary>
        decimal? SellTotal { get; set; }
    }
}
