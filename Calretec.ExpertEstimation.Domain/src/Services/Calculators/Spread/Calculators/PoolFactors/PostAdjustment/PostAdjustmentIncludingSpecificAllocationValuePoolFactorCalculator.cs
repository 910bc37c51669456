/*
 * Passes the PostmarginAdjustment pool and its three post-adjustment exclusion totals (direct
 * cost, overhead specific allocations, hidden-item specific allocations) to the shared
 * PoolFactorCalculatorBase helpers, which produce the factor overall and per resource type.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.PostAdjustment
{
    public class PostAdjustmentIncludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.PostAdjustment;

        /// <summary>
        /// Null, as for the margin and pre-adjustment calculators; only the hidden-item and
        /// overhead calculators return true or false.
        /// </summary>
        public override bool? AllocationsReceiveNormalSpread => null;

        public override bool IncludingSpecificAllocationValue => true;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Passes false as the trailing argument, unlike the margin calculator, which passes
            // true.
            return CalculateTotalFactorIncludingSpecificAllocationsForPool(context
                , context.Pools.PostmarginAdjustment
                , context.Pools.Direct.DirectTotalExcludedFromPostAdjustmentSpread 
                , context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromPostAdjustmentSpread
                , context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromPostAdjustmentSpread
                , false);
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            // Takes the same pool, exclusions and flag as the grand-total overload; change the two
            // calls together.
            return CalculateResourceTypeFactorIncludingAllocationsForPool(context, resourceType
                , context.Pools.PostmarginAdjustment
                , context.Pools.Direct.DirectTotalExcludedFromPostAdjustmentSpread 
                , context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromPostAdjustmentSpread
                , context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromPostAdjustmentSpread
                , false);
        }
    }
}
