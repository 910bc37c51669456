/*
 * Computes the overhead spread factor when specific allocations do not get the normal spread and
 * their value is left out of the base. Both overloads subtract direct cost receiving a specific
 * overhead allocation and direct cost excluded from overhead spread from the direct total, then
 * return (base + overhead pool) / base. The first uses grand totals; the second repeats the
 * arithmetic on per-resource-type totals.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Overhead
{
    public class OverheadWhenAllocationsDoNotReceiveNormalSpreadExcludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Overhead;

        public override bool? AllocationsReceiveNormalSpread => false;

        public override bool IncludingSpecificAllocationValue => false;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Example: direct 1000, 150 receiving a specific overhead allocation and 50 excluded,
            // gives 800; an overhead pool of 200 gives 1000 / 800 = 1.25.
            decimal normalSpreadDirectTotal = context.Pools.Direct.Total - context.Pools.DirectTotalReceivingSpecificOverheadAllocation.Total - context.Pools.Direct.DirectTotalExcludedFromOverheadSpread.Total;

            // A base at or near zero yields 0 instead of a division.
            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + context.Pools.Overhead.Pool.Total) / normalSpreadDirectTotal;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            var resourceTypeTotals = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals;

            // This and each lookup below fall back to zero when the resource type is missing.
            decimal resourcesWithSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals;

            decimal resourcesWithoutSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.DirectTotalReceivingSpecificOverheadAllocation.ResourceTypeTotals;

            decimal directTotalReceivingSpecificOverheadAllocation = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.DirectTotalExcludedFromOverheadSpread.ResourceTypeTotals;

            decimal directTotalExcludedFromOverheadSpread = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Overhead.Pool.ResourceTypeTotals;

            decimal overheadTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            // The direct part is the sum of the with- and without-sell-rate totals for this type,
            // where the grand-total overload reads Direct.Total.
            decimal normalSpreadDirectTotal = resourcesWithSellRateTotal + resourcesWithoutSellRateTotal - directTotalReceivingSpecificOverheadAllocation - directTotalExcludedFromOverheadSpread;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + overheadTotal) / normalSpreadDirectTotal;
        }
    }
}
