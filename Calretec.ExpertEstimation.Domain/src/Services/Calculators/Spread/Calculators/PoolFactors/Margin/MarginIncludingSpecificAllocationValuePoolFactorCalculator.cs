/*
 * Passes the margin pool and its three margin-spread exclusion totals (direct cost, overhead
 * specific allocations, hidden-item specific allocations) to the shared PoolFactorCalculatorBase
 * helpers, which produce the factor overall and per resource type.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Margin
{
    public class MarginIncludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Margin;

        /// <summary>
        /// Null, as for the other margin and adjustment calculators, whereas the hidden-item and
        /// overhead calculators return true or false.
        /// </summary>
        public override bool? AllocationsReceiveNormalSpread => null;

        public override bool IncludingSpecificAllocationValue => true;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // The trailing argument is true only in the margin calculators; the overhead,
            // post-adjustment and pre-adjustment callers pass false.
            return CalculateTotalFactorIncludingSpecificAllocationsForPool(context
                    , context.Pools.Margin
                    , context.Pools.Direct.DirectTotalExcludedFromMarginSpread
                    , context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromMarginSpread
                    , context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromMarginSpread
                    , true);
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            // Takes the same pool, exclusions and flag as the grand-total overload; change both
            // calls together.
            return CalculateResourceTypeFactorIncludingAllocationsForPool(context, resourceType
                    , context.Pools.Margin
                    , context.Pools.Direct.DirectTotalExcludedFromMarginSpread
                    , context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromMarginSpread
                    , context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromMarginSpread
                    , true);
        }
    }
}
