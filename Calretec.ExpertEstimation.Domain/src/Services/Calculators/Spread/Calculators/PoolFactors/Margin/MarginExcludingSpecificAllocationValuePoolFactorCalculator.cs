/*
 * Computes the margin spread factor without counting specific allocation value. Unlike the other
 * pools in this group, the base uses only direct resources without sell rates, less direct cost
 * excluded from margin spread, so resources with sell rates add nothing to it. Both overloads
 * return (base + margin pool) / base, overall or per resource type, and zero when the base is
 * approximately zero.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.Margin
{
    public class MarginExcludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Margin;

        public override bool? AllocationsReceiveNormalSpread => null;

        public override bool IncludingSpecificAllocationValue => false;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Example: 600 of resources without sell rates, 100 of it excluded, gives a base of
            // 500; a margin pool of 50 gives 550 / 500 = 1.1.
            decimal normalSpreadDirectTotal = context.Pools.Direct.ResourcesWithoutSellRates.Total - context.Pools.Direct.DirectTotalExcludedFromMarginSpread.Total;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + context.Pools.Margin.Total) / normalSpreadDirectTotal;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            var resourceTypeTotals = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals;

            // Missing resource types default to zero in each of these lookups.
            decimal resourcesWithoutSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.DirectTotalExcludedFromMarginSpread.ResourceTypeTotals;

            decimal directTotalExcludedFromMarginSpread = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Margin.ResourceTypeTotals;

            decimal marginTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            // Mirrors the grand-total overload: resources with sell rates are left out here too.
            decimal normalSpreadDirectTotal = resourcesWithoutSellRateTotal - directTotalExcludedFromMarginSpread;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + marginTotal) / normalSpreadDirectTotal;
        }
    }
}
