/*
 * Exposes the set of spread pools built for a calculation and the factors read from them. It names
 * nine pools: direct, overhead, hidden item, margin, premargin and postmargin adjustment, risk and
 * opportunity, and two direct-total pools. Each category offers flat factors and per-resource-type
 * factor methods, with variants that include or exclude specific allocation value. For overhead
 * and hidden items, further variants depend on whether allocations receive normal spread. The
 * interface has no setters, so consumers read pool state through it and never assign it here.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public interface ISpreadPools
    {
        /// <summary>
        /// Direct has its own pool interface. Overhead and HiddenItem support specific allocations,
        /// and that is the pool type ISpreadUnitsCalculator.CalculateSpreadPoolUnits accepts.
        /// </summary>
        IDirectCostSpreadPool Direct { get; }
        ISpreadPoolWithSpecificAllocations Overhead { get; }
        ISpreadPoolWithSpecificAllocations HiddenItem { get; }
        ISpreadPool Margin { get; }
        ISpreadPool PostmarginAdjustment { get; }
        /// <summary>
        /// There are two separate direct-total pools, one tied to specific overhead allocations and
        /// one to specific hidden-item allocations.
        /// </summary>
        ISpreadPool DirectTotalFromSpecificOverheadAllocation { get; }
        ISpreadPool DirectTotalFromSpecificHiddenAllocation { get; }
        ISpreadPool RiskAndOpportunity { get; }
        ISpreadPool PremarginAdjustment { get; }

        /// <summary>
        /// Gives the overall amount to allocate and its split by resource type; callers get the
        /// split only as a read-only dictionary.
        /// </summary>
        decimal TotalValueToAllocate { get; }
        IReadOnlyDictionary<ResourceType, decimal> TotalValueToAllocatePerResourceType { get; }

        /// <summary>
        /// Hidden-item factors cover all four combinations of two switches: whether allocations
        /// receive normal spread, and whether specific allocation value is included.
        /// </summary>
        decimal HiddenItemFactorWhenAllocationsDoNotReceiveNormalSpreadExcludingSpecificAllocationValue { get; }
        decimal HiddenItemFactorWhenAllocationsDoNotReceiveNormalSpreadIncludingSpecificAllocationValue { get; }

        decimal HiddenItemFactorWhenAllocationsReceiveNormalSpreadIncludingSpecificAllocationValue { get; }
        decimal HiddenItemFactorWhenAllocationsReceiveNormalSpreadExcludingSpecificAllocationValue { get; }

        /// <summary>
        /// Only three per-resource-type hidden-item variants exist, not one for each flat
        /// combination.
        /// </summary>
        decimal HiddenItemResourceTypeFactor(ResourceType type);
        decimal HiddenItemResourceTypeFactorIncludingSpecificAllocationValue(ResourceType type);
        decimal HiddenItemResourceTypeFactorWhenAllocationsReceiveNormalSpread(ResourceType type);

        /// <summary>
        /// Nomination factors come separately, with flat and per-resource-type forms, each with and
        /// without normal spread on allocations.
        /// </summary>
        decimal HiddenItemNominationFactor { get; }
        decimal HiddenItemNominationFactorWhenAllocationsReceiveNormalSpread { get; }

        decimal HiddenItemResourceTypeNominationFactor(ResourceType type);
        decimal HiddenItemResourceTypeNominationFactorWhenAllocationsReceiveNormalSpread(ResourceType type);

        /// <summary>
        /// Overhead mirrors the hidden-item set exactly: four flat combinations, three
        /// per-resource-type variants, and the same nomination factors.
        /// </summary>
        decimal OverheadFactorWhenAllocationsDoNotReceiveNormalSpreadExcludingSpecificAllocationValue { get; }
        decimal OverheadFactorWhenAllocationsDoNotReceiveNormalSpreadIncludingSpecificAllocationValue { get; }

        decimal OverheadFactorWhenAllocationsReceiveNormalSpreadIncludingSpecificAllocationValue { get; }
        decimal OverheadFactorWhenAllocationsReceiveNormalSpreadExcludingSpecificAllocationValue { get; }

        decimal OverheadResourceTypeFactor(ResourceType type);
        decimal OverheadResourceTypeFactorIncludingSpecificAllocationValue(ResourceType type);
        decimal OverheadResourceTypeFactorWhenAllocationsReceiveNormalSpread(ResourceType type);

        decimal OverheadNominationFactor { get; }
        decimal OverheadNominationFactorWhenAllocationsReceiveNormalSpread { get; }

        decimal OverheadResourceTypeNominationFactor(ResourceType type);
        decimal OverheadResourceTypeNominationFactorWhenAllocationsReceiveNormalSpread(ResourceType type);

        /// <summary>
        /// The margin, premargin adjustment, risk and opportunity, and postmargin adjustment pools
        /// each expose the same four members. These are a flat factor, a flat factor including
        /// specific allocation value, and per-resource-type factors without and with allocations.
        /// </summary>
        decimal MarginFactor { get; }
        decimal MarginFactorIncludingSpecificAllocationValue { get; }

        decimal MarginResourceTypeFactor(ResourceType type);
        decimal MarginResourceTypeFactorIncludingAllocations(ResourceType type);

        decimal PremarginAdjustmentsFactor { get; }
        decimal PremarginAdjustmentsFactorIncludingSpecificAllocationValue { get; }

        decimal PremarginAdjustmentsResourceTypeFactor(ResourceType type);
        decimal PremarginAdjustmentsResourceTypeFactorIncludingAllocations(ResourceType type);

        decimal RiskAndOpportunitiesFactor { get; }
        decimal RiskAndOpportunitiesFactorIncludingSpecificAllocationValue { get; }

        decimal RiskAndOpportunitiesResourceTypeFactor(ResourceType type);
        decimal RiskAndOpportunitiesResourceTypeFactorIncludingAllocations(ResourceType type);

        decimal PostmarginAdjustmentFactor { get; }
        decimal PostmarginAdjustmentFactorIncludingSpecificAllocationValue { get; }

        decimal PostmarginAdjustmentResourceTypeFactor(ResourceType type);
        decimal PostmarginAdjustmentResourceTypeFactorIncludingAllocations(ResourceType type);
    }
}
