/*
 * Computes the risk-and-opportunity pool factor without specific allocation values, as (base +
 * RiskAndOpportunity pool) / base. The base is the direct total less the direct amount excluded
 * from risk-and-opportunity spread. It is chosen for the RiskOpportunity pool with a null
 * allocations flag and the include-specific-allocation flag false. Unlike the including variant,
 * it leaves overhead and hidden specific allocations out of the base.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.RiskAndOpportunity
{
    public class RiskAndOpportunitiesExcludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.RiskOpportunity;
        public override bool? AllocationsReceiveNormalSpread => null;
        public override bool IncludingSpecificAllocationValue => false;
        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            var total = context.Pools.Direct.Total
                - context.Pools.Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.Total;

            // Example: direct 2000, excluded 400 and pool 160 give 1760 / 1600 = 1.1. A base that
            // is approximately zero returns 0.
            return total.IsApproxZero()
                ? decimal.Zero
                : (total + context.Pools.RiskAndOpportunity.Total) / total;
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            var resourcesWithoutSellRates = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals[resourceType] : decimal.Zero;
            var resourcesWithSellRates = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals[resourceType] : decimal.Zero;
            var excludedFromRiskAndOppourtunitiesTotal = context.Pools.Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.ResourceTypeTotals[resourceType] : decimal.Zero;

            // Per type, the base is the with-sell-rate total plus the without-sell-rate total
            // minus the exclusion, and each lookup defaults to zero when the type has no entry.
            var total = resourcesWithoutSellRates + resourcesWithSellRates - excludedFromRiskAndOppourtunitiesTotal;

            var pool = context.Pools.RiskAndOpportunity.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.RiskAndOpportunity.ResourceTypeTotals[resourceType] : decimal.Zero;

            return total.IsApproxZero() ? decimal.Zero : (total + pool) / total;
        }
    }
}
