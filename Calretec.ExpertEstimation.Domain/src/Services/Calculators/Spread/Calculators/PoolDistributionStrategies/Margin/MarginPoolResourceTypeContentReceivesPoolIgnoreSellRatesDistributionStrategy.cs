/*
 * Computes the margin amount for one spread item, per resource type, when spreading is by resource
 * type content, the item receives margin spread, it has no override, and sell rates are ignored.
 * The totals to distribute are built as in the item-value variant. The pool factor, however, is
 * requested separately for each resource type, so each type can be scaled by its own factor. Only
 * the increase over each total is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Margin
{
    public class MarginPoolResourceTypeContentReceivesPoolIgnoreSellRatesDistributionStrategy : MarginPoolDistributionStrategyBase
    {
        public MarginPoolResourceTypeContentReceivesPoolIgnoreSellRatesDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent
                       && itemContext.SpreadItem.ReceivesMarginSpread
                       && !context.OverrideMarginByItemId.ContainsKey(itemContext.SpreadItem.Id)
                && context.SpreadCalculatorSettings.CalculateResourceSellRateType == CalculateResourceSellRateMode.IgnoreSellRates;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // The blended totals are built in every case but are used only when
            // AllocationsBeforeMarginSpread is true. Null allocations come from the ?. operator
            // when the item has no specific hidden or overhead allocation.
            var totals = new[]
            {
                itemContext.SpreadItem.BaseResourceTypeTotals,
                itemContext.SpecificHiddenAllocation?.Values.CombineResourceTypeTotalCollections(),
                itemContext.SpecificOverheadAllocation?.Values.CombineResourceTypeTotalCollections()
            }.CombineResourceTypeTotalCollections();

            var valueToDistribute = context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread
                                              ? totals
                                              : itemContext.SpreadItem.BaseResourceTypeTotals;

            // SingleOrDefault throws if several calculators match. The same calculator is then
            // used for every resource type of the item.
            var poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread));
            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread}].");
            }

            var resourceTypeAmounts = valueToDistribute.ToDictionary(k => k.Key, v =>
                                                                          {
                                                                              // CalculateFactor is called once per resource type
                                                                              // key of the totals, using the overload that takes
                                                                              // the type. For example, one type at 1000 with
                                                                              // factor 1.2 gives 200, while another type at 500
                                                                              // with factor 1.05 gives 25.
                                                                              var factor = poolFactorCalculator.CalculateFactor(context, v.Key);

                                                                              // A zero factor yields 0 for that resource type
                                                                              // only; the other types keep their own results.
                                                                              return factor != 0.0m ? v.Value * factor - v.Value : 0;
                                                                          });
            
            return resourceTypeAmounts;
        }
    }
}
