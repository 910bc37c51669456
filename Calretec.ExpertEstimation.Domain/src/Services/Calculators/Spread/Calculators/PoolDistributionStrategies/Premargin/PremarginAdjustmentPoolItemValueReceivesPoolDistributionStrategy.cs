/*
 * Computes an item's share of the pre-adjustment pool when the spread is calculated by item value
 * and the item receives the pre-adjustment spread. One factor for the whole pool comes from the
 * single matching pool factor calculator and is applied to every resource-type total. The result
 * holds only the increase over each total, not the new total.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Premargin
{
    public class PremarginAdjustmentPoolItemValueReceivesPoolDistributionStrategy : PremarginAdjustmentPoolPoolDistributionStrategyBase
    {
        public PremarginAdjustmentPoolItemValueReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue
                && itemContext.SpreadItem.ReceivesPreAdjustmentSpread;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // If allocations are applied before the pre-margin spread, the base is the totals that
            // include allocations; otherwise it is the item's base totals.
            var calculatingTotals = context.SpreadCalculatorSettings.AllocationsBeforePreMarginSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // SingleOrDefault returns null when no calculator matches and throws when more than
            // one matches.
            var poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(this.PoolType, context.SpreadCalculatorSettings.AllocationsBeforePreMarginSpread));

            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforePreMarginSpread}].");
            }

            var factor = poolFactorCalculator.CalculateFactor(context);

            // Example: a total of 200 with a factor of 1.05 gives 210 - 200 = 10. A factor of 0
            // gives 0 instead of -200, and a null total stays null.
            return calculatingTotals.ToDictionary(k => k.Key, v => factor == 0 ? 0 : v.Value * factor - v.Value);
        }
    }
}
