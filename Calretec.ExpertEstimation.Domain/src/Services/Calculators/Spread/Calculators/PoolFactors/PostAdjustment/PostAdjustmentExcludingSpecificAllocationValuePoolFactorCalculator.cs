/*
 * Computes the post-adjustment spread factor without counting specific allocation value. The base
 * is direct cost less direct cost excluded from post-adjustment spread, and the pool spread over
 * it is the context's PostmarginAdjustment pool. Both overloads return (base + pool) / base,
 * overall or per resource type, and zero when the base is approximately zero.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using TotalsByResourceType = System.Collections.Generic.IReadOnlyDictionary<Calretec.ExpertEstimation.Enums.ResourceType, decimal>;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.PostAdjustment
{
    public class PostAdjustmentExcludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.PostAdjustment;

        public override bool? AllocationsReceiveNormalSpread => null;

        public override bool IncludingSpecificAllocationValue => false;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // Example: direct 1000 with 200 excluded gives 800; a post-adjustment pool of 40 gives
            // 840 / 800 = 1.05.
            decimal normalSpreadDirectTotal = context.Pools.Direct.Total - context.Pools.Direct.DirectTotalExcludedFromPostAdjustmentSpread.Total;

            // A base at or near zero yields 0 instead of a division.
            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + context.Pools.PostmarginAdjustment.Total) / normalSpreadDirectTotal;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            // The TotalsByResourceType alias is a read-only dictionary of totals keyed by resource
            // type; each lookup falls back to zero when the type is absent.
            TotalsByResourceType resourceTypeTotals = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals;

            decimal resourcesWithoutSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals;

            decimal resourcesWithSellRateTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.Direct.DirectTotalExcludedFromPostAdjustmentSpread.ResourceTypeTotals;

            decimal directTotalExcludedFromPostadjustmentSpread = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            resourceTypeTotals = context.Pools.PostmarginAdjustment.ResourceTypeTotals;

            decimal postadjustmentTotal = resourceTypeTotals.ContainsKey(resourceType) ? resourceTypeTotals[resourceType] : decimal.Zero;

            // Unlike the margin calculator, both with- and without-sell-rate resources make up the
            // base.
            decimal normalSpreadDirectTotal = resourcesWithoutSellRateTotal + resourcesWithSellRateTotal - directTotalExcludedFromPostadjustmentSpread;

            return normalSpreadDirectTotal.IsApproxZero() ? decimal.Zero : (normalSpreadDirectTotal + postadjustmentTotal) / normalSpreadDirectTotal;
        }
    }
}
