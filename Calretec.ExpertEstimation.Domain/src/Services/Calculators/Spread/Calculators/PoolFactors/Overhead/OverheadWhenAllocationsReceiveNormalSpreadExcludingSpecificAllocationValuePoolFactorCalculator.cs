/*
 * Computes the overhead spread factor when specific allocations get the normal spread and their
 * value is left out. Only direct cost excluded from overhead spread is removed from the base, so
 * direct cost receiving a specific overhead allocation stays in. Both overloads return (base +
 * overhead pool) / base, overall or per resource type, and zero for a base that is approximately
 * zero.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Overhead
{
    public class OverheadWhenAllocationsReceiveNormalSpreadExcludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Overhead;

        public override bool? AllocationsReceiveNormalSpread => true;

        public override bool IncludingSpecificAllocationValue => false;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Example: direct 1000 with 200 excluded gives 800; an overhead pool of 200 gives 1000
            // / 800 = 1.25.
            decimal normalSpreadDirectTotal = context.Pools.Direct.Total - context.Pools.Direct.DirectTotalExcludedFromOverheadSpread.Total;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + context.Pools.Overhead.Pool.Total) / normalSpreadDirectTotal;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            var resourceTypeTotals = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals;

            // Missing resource types count as zero in this and each following lookup.
            decimal resourcesWithSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals;

            decimal resourcesWithoutSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.DirectTotalExcludedFromOverheadSpread.ResourceTypeTotals;

            decimal directTotalExcludedFromOverheadSpread = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Overhead.Pool.ResourceTypeTotals;

            decimal overheadTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            // A type with no direct cost and no exclusion gives a base of zero and so a factor of
            // zero.
            decimal normalSpreadDirectTotal = resourcesWithSellRateTotal + resourcesWithoutSellRateTotal - directTotalExcludedFromOverheadSpread;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + overheadTotal) / normalSpreadDirectTotal;

        }
    }
}
