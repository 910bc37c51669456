/*
 * Computes the pre-adjustment pool factor without specific allocation values. The base is the
 * direct total less the direct amount excluded from pre-adjustment spread, and the factor is (base
 * + PremarginAdjustment pool) / base, overall or per ResourceType. Its selection keys are the
 * Preadjustment pool, a null allocations flag and false for including specific allocations.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.PremarginAdjustment
{
    public class PremarginAdjustmentExcludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.Preadjustment;
        /// <summary>
        /// Null here means UseThisStrategy picks this calculator only when the caller also passes
        /// null.
        /// </summary>
        public override bool? AllocationsReceiveNormalSpread => null;
        public override bool IncludingSpecificAllocationValue => false;

        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            var total = context.Pools.Direct.Total
                - context.Pools.Direct.DirectTotalExcludedFromPreAdjustmentSpread.Total;

            // Example: direct 800, excluded 300 and adjustment pool 50 give (500 + 50) / 500 =
            // 1.1; a near-zero base gives 0.
            return total.IsApproxZero()
                ? decimal.Zero
                : (total + context.Pools.PremarginAdjustment.Total) / total;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            var resourcesWithoutSellRates = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals[resourceType] : decimal.Zero;
            var resourcesWithSellRates = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals[resourceType] : decimal.Zero;
            var excludedFromRiskAndOppourtunitiesTotal = context.Pools.Direct.DirectTotalExcludedFromPreAdjustmentSpread.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Direct.DirectTotalExcludedFromPreAdjustmentSpread.ResourceTypeTotals[resourceType] : decimal.Zero;

            // The per-type base adds the with- and without-sell-rate totals instead of using a
            // per-type Direct.Total, then subtracts this type's pre-adjustment exclusion held in
            // excludedFromRiskAndOppourtunitiesTotal. Each missing key counts as zero.
            var total = resourcesWithoutSellRates + resourcesWithSellRates - excludedFromRiskAndOppourtunitiesTotal;

            var pool = context.Pools.PremarginAdjustment.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.PremarginAdjustment.ResourceTypeTotals[resourceType] : decimal.Zero;

            return total.IsApproxZero() ? decimal.Zero : (total + pool) / total;
        }
    }
}
