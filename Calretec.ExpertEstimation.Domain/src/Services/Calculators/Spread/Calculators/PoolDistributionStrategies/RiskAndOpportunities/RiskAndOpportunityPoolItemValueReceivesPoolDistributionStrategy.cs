/*
 * Computes an item's share of the risk and opportunity pool when the spread is calculated by item
 * value and the item receives that spread. A single pool-wide factor from the one matching
 * calculator scales every resource-type total. The result holds only the increase over each total.
 * The risk and opportunity settings flag, not the pre-margin one, decides the base and the
 * calculator.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.RiskAndOpportunities
{
    public class RiskAndOpportunityPoolItemValueReceivesPoolDistributionStrategy : RiskAndOpportunityPoolDistributionStrategyBase
    {
        public RiskAndOpportunityPoolItemValueReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue
                && itemContext.SpreadItem.ReceivesRiskAndOpportunitiesSpread;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // If allocations are applied before the risk and opportunity spread, the base is the
            // totals that include allocations; otherwise it is the item's base totals.
            var calculatingTotals = context.SpreadCalculatorSettings.AllocationsBeforeRiskAndOpportunitySpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // Throws if several calculators match; returns null if none match, which is handled
            // next.
            var poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(this.PoolType, context.SpreadCalculatorSettings.AllocationsBeforeRiskAndOpportunitySpread));

            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeRiskAndOpportunitySpread}].");
            }

            var factor = poolFactorCalculator.CalculateFactor(context);

            // Example: a total of 80 with a factor of 1.25 gives 100 - 80 = 20. A factor of 0
            // gives 0 instead of -80, and a null total stays null.
            return calculatingTotals.ToDictionary(k => k.Key, v => factor == 0 ? 0 : v.Value * factor - v.Value);
        }
    }
}
