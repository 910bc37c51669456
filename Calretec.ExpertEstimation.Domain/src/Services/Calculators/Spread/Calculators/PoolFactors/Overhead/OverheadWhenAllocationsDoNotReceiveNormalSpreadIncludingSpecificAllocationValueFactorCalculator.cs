/*
 * Computes the overhead spread factor when specific allocations do not get the normal spread but
 * their value is counted in the base. The base starts from direct cost and removes direct cost
 * excluded from overhead spread or receiving a specific overhead allocation. It then removes the
 * overhead and hidden-item specific allocations excluded from overhead spread and adds back the
 * whole hidden-item specific allocation pool. The result is (base + overhead pool) / base, or zero
 * for a base that is approximately zero, computed overall and per resource type.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Overhead
{
    public class OverheadWhenAllocationsDoNotReceiveNormalSpreadIncludingSpecificAllocationValueFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Overhead;

        public override bool? AllocationsReceiveNormalSpread => false;

        public override bool IncludingSpecificAllocationValue => true;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Example: direct 1000, 100 excluded, 150 receiving a specific overhead allocation, 20
            // overhead and 30 hidden-item allocations excluded, and a hidden-item specific
            // allocation pool of 100, gives 1000 - 100 - 150 - 20 - 30 + 100 = 800. An overhead
            // pool of 200 gives 1000 / 800 = 1.25. The pool added back is the hidden-item one, the
            // mirror of the hidden-item calculator, which adds the overhead pool.
            decimal normalSpreadDirectTotal = context.Pools.Direct.Total - context.Pools.Direct.DirectTotalExcludedFromOverheadSpread.Total - context.Pools.DirectTotalReceivingSpecificOverheadAllocation.Total - context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread.Total - context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread.Total + context.Pools.HiddenItem.SpecificAllocationPool.Total;

            // Returns 0 rather than dividing when the subtractions leave a base of approximately
            // zero.
            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + context.Pools.Overhead.Pool.Total) / normalSpreadDirectTotal;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            var resourceTypeTotals = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals;

            // Each lookup in this overload defaults to zero for an absent resource type.
            decimal resourcesWithSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals;

            decimal resourcesWithoutSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.DirectTotalReceivingSpecificOverheadAllocation.ResourceTypeTotals;

            decimal directTotalReceivingSpecificOverheadAllocation = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.DirectTotalExcludedFromOverheadSpread.ResourceTypeTotals;

            decimal directTotalExcludedFromOverheadSpread = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.HiddenItem.SpecificAllocationPool.ResourceTypeTotals;

            // The hidden-item specific allocation pool for this type is the single term added
            // back, matching the grand-total overload.
            decimal hiddenAllocationPoolTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread.ResourceTypeTotals;

            decimal overheadAllocationSDirectSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread.ResourceTypeTotals;

            decimal hiddenAllocationSDirectSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Overhead.Pool.ResourceTypeTotals;

            decimal overheadTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;


            // Same terms and signs as the grand-total overload, with the direct part rebuilt from
            // the with- and without-sell-rate totals for this type.
            decimal normalSpreadDirectTotal = resourcesWithSellRateTotal + resourcesWithoutSellRateTotal - directTotalReceivingSpecificOverheadAllocation - directTotalExcludedFromOverheadSpread
                - overheadAllocationSDirectSellRateTotal - hiddenAllocationSDirectSellRateTotal + hiddenAllocationPoolTotal;

            // Example: a type with base 500 and overhead total 100 gives 600 / 500 = 1.2.
            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + overheadTotal) / normalSpreadDirectTotal;
        }
    }
}
