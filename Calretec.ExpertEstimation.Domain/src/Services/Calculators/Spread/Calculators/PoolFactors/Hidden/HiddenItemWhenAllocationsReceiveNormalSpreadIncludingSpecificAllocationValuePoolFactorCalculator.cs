/*
 * Pool factor calculator for the hidden pool that declares AllocationsReceiveNormalSpread true and
 * IncludingSpecificAllocationValue true. Both overloads pass base helpers the hidden item pool,
 * the direct total excluded from the hidden item spread, and the overhead and hidden item specific
 * allocations excluded from that spread. The final argument is false in both.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Hidden
{
    public class HiddenItemWhenAllocationsReceiveNormalSpreadIncludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Hidden;
        public override bool? AllocationsReceiveNormalSpread => true;
        public override bool IncludingSpecificAllocationValue => true;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            return CalculateTotalFactorIncludingSpecificAllocationsForPool(context,
                context.Pools.HiddenItem.Pool,
                context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread,
                context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread,
                context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread,
                false);
        }

        /// <summary>
        /// This overload adds the resource type and calls a separate base helper, so the result can
        /// differ for each type.
        /// </summary>
        public override decimal CalculateFactor(ISpreadCalculatorContext context, Enums.ResourceType resourceType)
        {
            return CalculateResourceTypeFactorIncludingAllocationsForPool(context,
                resourceType,
                context.Pools.HiddenItem.Pool,
                context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread,
                context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread,
                context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread,
                false);
        }
    }
}
