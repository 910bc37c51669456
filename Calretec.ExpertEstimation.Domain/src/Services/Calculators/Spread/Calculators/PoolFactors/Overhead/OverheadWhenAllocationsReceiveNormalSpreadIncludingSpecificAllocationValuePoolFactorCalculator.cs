/*
 * Passes the overhead pool and its three overhead-spread exclusion totals (direct cost, overhead
 * specific allocations, hidden-item specific allocations) to the shared PoolFactorCalculatorBase
 * helpers, which produce the factor overall and per resource type.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Overhead
{
    public class OverheadWhenAllocationsReceiveNormalSpreadIncludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Overhead;

        /// <summary>
        /// True here; the not-receiving overhead calculators return false and instead subtract
        /// direct cost receiving a specific overhead allocation themselves.
        /// </summary>
        public override bool? AllocationsReceiveNormalSpread => true;

        public override bool IncludingSpecificAllocationValue => true;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Passes false as the trailing argument, as the adjustment calculators do; only the
            // margin calculator passes true.
            return CalculateTotalFactorIncludingSpecificAllocationsForPool(context
                , context.Pools.Overhead.Pool
                , context.Pools.Direct.DirectTotalExcludedFromOverheadSpread 
                , context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread
                , context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread
                , false);
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            // Takes the same pool, exclusions and flag as the grand-total overload; keep the two
            // calls in step.
            return CalculateResourceTypeFactorIncludingAllocationsForPool(context, resourceType
                , context.Pools.Overhead.Pool
                , context.Pools.Direct.DirectTotalExcludedFromOverheadSpread 
                , context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread
                , context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread
                , false);
        }
    }
}
