/*
 * Computes an item's pre-adjustment pool share when the spread is calculated by resource type
 * content and the item receives that spread. Unlike the item-value variant, it asks the pool
 * factor calculator for a separate factor for each resource type. Each type's total therefore
 * grows by its own ratio, and only that increase is returned.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Premargin
{
    public class PremarginAdjustmentPoolResourceTypeContentReceivesPoolDistributionStrategy : PremarginAdjustmentPoolPoolDistributionStrategyBase
    {
        public PremarginAdjustmentPoolResourceTypeContentReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent
                && itemContext.SpreadItem.ReceivesPreAdjustmentSpread;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // If allocations are applied before the pre-margin spread, the base is the totals that
            // include allocations; otherwise it is the item's base totals.
            var calculatingTotals = context.SpreadCalculatorSettings.AllocationsBeforePreMarginSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // The calculator is found once, before the loop, so a missing calculator fails before
            // any factor is computed.
            var poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(this.PoolType, context.SpreadCalculatorSettings.AllocationsBeforePreMarginSpread));

            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforePreMarginSpread}].");
            }

            return calculatingTotals.ToDictionary(k => k.Key, v => {
                // Example: one type with a total of 100 and a factor of 1.2 gives 20, and another
                // with 50 and a factor of 1.0 gives 0. A factor of 0 also gives 0.
                var factor = poolFactorCalculator.CalculateFactor(context, v.Key);
                return factor == 0 ? 0 : v.Value * factor - v.Value;
            });
        }
    }
}
