/*
 * Computes the hidden-item spread factor when specific allocations get the normal spread and their
 * value is left out. Only direct cost excluded from hidden-item spread is removed from the base;
 * unlike the not-receiving variants, direct cost receiving a specific hidden allocation stays in.
 * Both overloads return (base + hidden pool) / base, overall or per resource type, and zero for a
 * base that is approximately zero.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Hidden
{
    public class HiddenItemWhenAllocationsReceiveNormalSpreadExcludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Hidden;

        public override bool? AllocationsReceiveNormalSpread => true;

        public override bool IncludingSpecificAllocationValue => false;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Example: direct 1000 with 100 excluded gives a base of 900; a hidden pool of 90
            // gives 990 / 900 = 1.1.
            decimal normalSpreadDirectTotal = context.Pools.Direct.Total - context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread.Total;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + context.Pools.HiddenItem.Pool.Total) / normalSpreadDirectTotal;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            var resourceTypeTotals = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals;

            // Absent resource types read as zero here and in each lookup below.
            decimal resourcesWithSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals;

            decimal resourcesWithoutSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread.ResourceTypeTotals;

            decimal directTotalExcludedFromHiddenItemSpread = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.HiddenItem.Pool.ResourceTypeTotals;

            decimal hiddenTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            // A type absent from both direct dictionaries and from the exclusions ends with a base
            // of zero and therefore a factor of zero.
            decimal normalSpreadDirectTotal = resourcesWithSellRateTotal + resourcesWithoutSellRateTotal - directTotalExcludedFromHiddenItemSpread;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + hiddenTotal) / normalSpreadDirectTotal;

        }
    }
}
