/*
 * Computes the hidden-item spread factor when specific allocations do not get the normal spread
 * and their value is left out of the base. Both overloads build a base of direct cost taking part
 * in normal spread by subtracting direct cost excluded from hidden-item spread and direct cost
 * receiving a specific hidden allocation, then return (base + hidden pool) / base. The first
 * overload reads grand totals from the context's pools; the second repeats the same arithmetic on
 * each pool's per-resource-type totals.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Hidden
{
    public class HiddenItemWhenAllocationsDoNotReceiveNormalSpreadExcludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Hidden;

        public override bool? AllocationsReceiveNormalSpread => false;

        public override bool IncludingSpecificAllocationValue => false;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Example: direct total 1000, with 100 excluded and 200 receiving a specific hidden
            // allocation, gives a base of 700; a hidden pool of 70 then gives (700 + 70) / 700 =
            // 1.1.
            decimal normalSpreadDirectTotal = context.Pools.Direct.Total - context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread.Total - context.Pools.DirectTotalReceivingSpecificHiddenAllocation.Total;

            // A base at or near zero returns 0 instead of dividing, so an estimate with no direct
            // cost in the spread gets a factor of 0, not 1.
            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + context.Pools.HiddenItem.Pool.Total) / normalSpreadDirectTotal;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            var resourceTypeTotals = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals;

            // A resource type missing from a dictionary counts as zero, so a type present in only
            // some pools still yields a factor.
            decimal resourcesWithSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals;

            decimal resourcesWithoutSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.DirectTotalReceivingSpecificHiddenAllocation.ResourceTypeTotals;

            decimal directTotalReceivingSpecificHiddenAllocation = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread.ResourceTypeTotals;

            decimal directTotalExcludedFromHiddenItemSpread = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.HiddenItem.Pool.ResourceTypeTotals;

            decimal hiddenTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            // The direct part is rebuilt from the with- and without-sell-rate totals for this
            // type, where the grand-total overload reads Direct.Total.
            decimal normalSpreadDirectTotal = resourcesWithSellRateTotal + resourcesWithoutSellRateTotal - directTotalReceivingSpecificHiddenAllocation - directTotalExcludedFromHiddenItemSpread;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + hiddenTotal) / normalSpreadDirectTotal;

        }
    }
}
