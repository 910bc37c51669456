/*
 * Computes the hidden-item spread factor when specific allocations do not get the normal spread
 * but their value is counted in the base. The base starts from direct cost and removes direct cost
 * excluded from hidden-item spread or receiving a specific hidden allocation. It then removes the
 * overhead and hidden-item specific allocations excluded from hidden-item spread and adds back the
 * whole overhead specific allocation pool. The factor is (base + hidden pool) / base, or zero when
 * the base is approximately zero; the second overload repeats this on per-resource-type totals.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Hidden
{
    public class HiddenItemWhenAllocationsDoNotReceiveNormalSpreadIncludingSpecificAllocationValueFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Hidden;

        public override bool? AllocationsReceiveNormalSpread => false;

        public override bool IncludingSpecificAllocationValue => true;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Example: direct 1000, 200 receiving a specific hidden allocation, 100 excluded, 30
            // overhead and 20 hidden-item allocations excluded, and an overhead specific
            // allocation pool of 150, gives 1000 - 200 - 100 - 30 - 20 + 150 = 800. A hidden pool
            // of 80 then gives 880 / 800 = 1.1. Only the overhead specific allocation pool is
            // added; hidden-item specific allocations enter solely through their excluded part.
            decimal normalSpreadDirectTotal = context.Pools.Direct.Total - context.Pools.DirectTotalReceivingSpecificHiddenAllocation.Total - context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread.Total - context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread.Total - context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread.Total + context.Pools.Overhead.SpecificAllocationPool.Total;

            // Returns 0 rather than dividing when the base is approximately zero, which can happen
            // when the subtractions cancel the direct cost and the added allocation pool.
            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + context.Pools.HiddenItem.Pool.Total) / normalSpreadDirectTotal;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            // Each lookup below reads one pool's dictionary for this resource type and falls back
            // to zero when the type is absent.
            var resourceTypeTotals = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals;

            decimal resourcesWithSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals;

            decimal resourcesWithoutSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.DirectTotalReceivingSpecificHiddenAllocation.ResourceTypeTotals;

            decimal directTotalReceivingSpecificHiddenAllocation = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread.ResourceTypeTotals;

            decimal directTotalExcludedFromHiddenItemSpread = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Overhead.SpecificAllocationPool.ResourceTypeTotals;

            // The overhead specific allocation pool for this type is the single term added back,
            // matching the grand-total overload.
            decimal overheadAllocationPoolTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread.ResourceTypeTotals;

            decimal overheadAllocationSDirectSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread.ResourceTypeTotals;

            decimal hiddenAllocationSDirectSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.HiddenItem.Pool.ResourceTypeTotals;

            decimal hiddenTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            // Same terms and signs as the grand-total overload, except that the direct part is the
            // sum of the with- and without-sell-rate totals for this type instead of Direct.Total.
            decimal normalSpreadDirectTotal = resourcesWithSellRateTotal + resourcesWithoutSellRateTotal - directTotalReceivingSpecificHiddenAllocation - directTotalExcludedFromHiddenItemSpread
                - overheadAllocationSDirectSellRateTotal - hiddenAllocationSDirectSellRateTotal + overheadAllocationPoolTotal;

            // Example: a type with base 400 and hidden total 40 gives 440 / 400 = 1.1; a type with
            // a base of zero gives 0.
            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + hiddenTotal) / normalSpreadDirectTotal;
        }
    }
}
