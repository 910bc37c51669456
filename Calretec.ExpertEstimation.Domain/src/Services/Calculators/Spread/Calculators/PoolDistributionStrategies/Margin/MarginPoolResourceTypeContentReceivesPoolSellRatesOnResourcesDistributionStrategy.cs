/*
 * Computes the margin-pool amount added to an item under four conditions: spread is by
 * resource-type content, the item receives margin spread, its id has no margin override, and sell
 * rates are applied on resources. The base starts from the item's direct resource-type totals
 * without sell rates and can be merged with its specific hidden and overhead allocations. Each
 * resource type is then scaled by its own pool factor, and only the increase is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Margin
{
    public class MarginPoolResourceTypeContentReceivesPoolSellRatesOnResourcesDistributionStrategy : MarginPoolDistributionStrategyBase
    {
        public MarginPoolResourceTypeContentReceivesPoolSellRatesOnResourcesDistributionStrategy(
            IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
            : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            // An entry for the item's Id in OverrideMarginByItemId excludes it from this strategy.
            return context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent &&
                   itemContext.SpreadItem.ReceivesMarginSpread &&
                   !context.OverrideMarginByItemId.ContainsKey(itemContext.SpreadItem.Id) &&
                   context.SpreadCalculatorSettings.CalculateResourceSellRateType ==
                   CalculateResourceSellRateMode.SellRatesOnResources;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            // The base is built from the totals the resource usage calculator returns without sell
            // rates, for the configured sell rate mode.
            IDictionary<ResourceType, decimal?> resourceTypeDirectTotals =
                context.ResourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(
                    itemContext.SpreadItem.ResourceUsage,
                    context.SpreadCalculatorSettings.CalculateResourceSellRateType);

            // The null-conditional accessors put null in the array when the item has no specific
            // hidden or overhead allocation. Otherwise each allocation's collections are first
            // merged into one resource-type total set.
            IDictionary<ResourceType, decimal?>[] totalsArray =
            {
                resourceTypeDirectTotals,
                itemContext.SpecificHiddenAllocation?.Values.CombineResourceTypeTotalCollections(),
                itemContext.SpecificOverheadAllocation?.Values.CombineResourceTypeTotalCollections()
            };

            var totals = totalsArray.CombineResourceTypeTotalCollections();

            // AllocationsBeforeMarginSpread decides whether the merged totals with allocations or
            // the direct totals alone are spread.
            var valueToSpread = context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread
                ? totals
                : resourceTypeDirectTotals;

            // Selection passes null as the normal-spread flag, so the matching calculator must
            // accept that value. No match or several matches fail as in the hidden strategies.
            IPoolFactorCalculator poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s =>
                s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread, null));

            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread}].");
            }

            return valueToSpread.ToDictionary(k => k.Key,
                v =>
                {
                    // One factor per resource type: a type totalling 80 with factor 1.25 adds 100
                    // - 80 = 20, and a zero factor adds 0.
                    var factor = poolFactorCalculator.CalculateFactor(context, v.Key);

                    return factor != decimal.Zero
                        ? v.Value * factor - v.Value
                        : decimal.Zero;
                });
        }
    }
}
