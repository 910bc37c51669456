/*
 * Computes an item's risk and opportunity pool share when the spread is calculated by resource
 * type content and the item receives that spread. The calculator is chosen by pool type and by the
 * risk and opportunity allocations flag. It is then asked for a separate factor for each resource
 * type. Each type's total is scaled by its own factor, and only the increase is returned.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.RiskAndOpportunities
{
    public class RiskAndOpportunityPoolResourceTypeContentReceivesPoolDistributionStrategy : RiskAndOpportunityPoolDistributionStrategyBase
    {
        public RiskAndOpportunityPoolResourceTypeContentReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent
                && itemContext.SpreadItem.ReceivesRiskAndOpportunitiesSpread;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // If allocations are applied before the risk and opportunity spread, the base is the
            // totals that include allocations; otherwise it is the item's base totals.
            var calculatingTotals = context.SpreadCalculatorSettings.AllocationsBeforeRiskAndOpportunitySpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // The calculator is found once, before the loop, so a missing or ambiguous calculator
            // fails before any factor is computed.
            var poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(this.PoolType, context.SpreadCalculatorSettings.AllocationsBeforeRiskAndOpportunitySpread));

            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeRiskAndOpportunitySpread}].");
            }

            return calculatingTotals.ToDictionary(k => k.Key, v => {
                // Example: a total of 40 with a factor of 1.5 gives 20. A factor of 0 gives 0, and
                // a null total stays null.
                var factor = poolFactorCalculator.CalculateFactor(context, v.Key);
                return factor == 0 ? 0 : v.Value * factor - v.Value;
            });
        }
    }
}
