/*
 * Passes the PremarginAdjustment pool and its three pre-adjustment exclusion totals (direct cost,
 * overhead specific allocations, hidden-item specific allocations) to the shared
 * PoolFactorCalculatorBase helpers, which produce the factor overall and per resource type.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.PremarginAdjustment
{
    public class PremarginAdjustmentIncludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        /// <summary>
        /// Reports SpreadPoolType.Preadjustment, the pool type matching the PremarginAdjustment
        /// pool used below.
        /// </summary>
        public override SpreadPoolType Pool => SpreadPoolType.Preadjustment;

        public override bool? AllocationsReceiveNormalSpread => null;

        public override bool IncludingSpecificAllocationValue => true;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Passes false as the trailing argument, as the overhead and post-adjustment callers
            // do; only the margin calculator passes true.
            return CalculateTotalFactorIncludingSpecificAllocationsForPool(context
                , context.Pools.PremarginAdjustment
                , context.Pools.Direct.DirectTotalExcludedFromPreAdjustmentSpread 
                , context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromPreAdjustmentSpread
                , context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromPreAdjustmentSpread
                , false);
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            // Takes the same pool, exclusions and flag as the grand-total overload; keep the two
            // calls in step.
            return CalculateResourceTypeFactorIncludingAllocationsForPool(context, resourceType
                , context.Pools.PremarginAdjustment
                , context.Pools.Direct.DirectTotalExcludedFromPreAdjustmentSpread 
                , context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromPreAdjustmentSpread
                , context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromPreAdjustmentSpread
                , false);
        }
    }
}
