/*
 * Computes the margin amount added to one spread item, per resource type, when spreading is by
 * item value, the item receives margin spread, it has no margin override, and sell rates are
 * ignored. UseThisStrategy decides whether the strategy applies to an item, and
 * SpreadPoolAmountOnItem then builds the margin. The item's base totals, optionally blended with
 * its specific hidden and overhead allocations, are scaled by one pool factor, and only the
 * increase is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Margin
{
    public class MarginPoolItemValueReceivesPoolIgnoreSellRatesDistributionStrategy : MarginPoolDistributionStrategyBase
    {
        public MarginPoolItemValueReceivesPoolIgnoreSellRatesDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        /// <summary>
        /// An item with an entry in OverrideMarginByItemId never matches, whatever the other
        /// settings are.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue
                       && itemContext.SpreadItem.ReceivesMarginSpread
                       && !context.OverrideMarginByItemId.ContainsKey(itemContext.SpreadItem.Id)
                && context.SpreadCalculatorSettings.CalculateResourceSellRateType == CalculateResourceSellRateMode.IgnoreSellRates;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // The hidden and overhead entries are null when the item context has no specific
            // allocation, because of the ?. operator. The blend is built even when
            // AllocationsBeforeMarginSpread is false, and in that case it is not used.
            var totals = new[]
            {
                itemContext.SpreadItem.BaseResourceTypeTotals,
                itemContext.SpecificHiddenAllocation?.Values.CombineResourceTypeTotalCollections(),
                itemContext.SpecificOverheadAllocation?.Values.CombineResourceTypeTotalCollections()
            }.CombineResourceTypeTotalCollections();

            var valueToDistribute = context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread
                                        ? totals
                                        : itemContext.SpreadItem.BaseResourceTypeTotals;

            // SingleOrDefault throws if more than one calculator matches this pool type and
            // allocation setting. If none matches it returns null, which leads to the exception
            // below.
            var poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread));
            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread}].");
            }

            // The factor is computed once for the whole context, so every resource type of the
            // item is scaled by the same factor.
            var factor = poolFactorCalculator.CalculateFactor(context);

            // Each amount becomes value × (factor − 1), the margin on top of the value: 1000 with
            // factor 1.25 gives 250. A zero factor yields 0 rather than −1000.
            var resourceTypeAmounts = valueToDistribute.ToDictionary(k => k.Key, v => factor != 0.0m ? v.Value * factor - v.Value : 0);

            return resourceTypeAmounts;
        }
    }
}
