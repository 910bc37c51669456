/*
 * Computes the margin amount for one spread item, per resource type, when spreading is by item
 * value, the item receives margin spread, it has no override, and sell rates are applied on
 * resources. Unlike the ignore-sell-rates variant, the starting totals are recomputed from the
 * item's resource usage through the context's resource usage calculator. Escalation totals are
 * added when the context factors escalation into spreading. The chosen totals are then scaled by a
 * single pool factor, and only the increase is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Margin
{
    public class MarginPoolItemValueReceivesPoolSellRatesOnResourcesDistributionStrategy : MarginPoolDistributionStrategyBase
    {
        public MarginPoolItemValueReceivesPoolSellRatesOnResourcesDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue
                       && itemContext.SpreadItem.ReceivesMarginSpread
                       && !context.OverrideMarginByItemId.ContainsKey(itemContext.SpreadItem.Id)
                && context.SpreadCalculatorSettings.CalculateResourceSellRateType == CalculateResourceSellRateMode.SellRatesOnResources;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // The context's calculator is cast to IResourceUsageCalculator, and the cast throws
            // InvalidCastException if the object does not implement that interface. The item's own
            // ResourceUsage is the input, not its stored base totals.
            var resourceTypeTotalForItemWithoutDistribution = ((IResourceUsageCalculator)context.ResourceUsageCalculator).GetBaseResourceTypeDirectTotalsWithoutSellRates(itemContext.SpreadItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);

            // Escalation is merged before the allocation choice below, so it is part of the value
            // in both branches.
            if (context.IsEscalationFactoredInSpreading)
            {
                resourceTypeTotalForItemWithoutDistribution = new[]
                {
                    resourceTypeTotalForItemWithoutDistribution,
                    itemContext.SpreadItem.EscalationResourceTypeTotalsWithoutSellRates
                }.CombineResourceTypeTotalCollections();
            }

            var blended = new[]
            {
                resourceTypeTotalForItemWithoutDistribution,
                itemContext.SpecificHiddenAllocation?.Values.CombineResourceTypeTotalCollections(),
                itemContext.SpecificOverheadAllocation?.Values.CombineResourceTypeTotalCollections()
            }.CombineResourceTypeTotalCollections();

            // With AllocationsBeforeMarginSpread, margin is also charged on the item's specific
            // hidden and overhead allocations. Otherwise it is charged only on the direct totals,
            // which may include escalation.
            var valueToDistribute = context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread
                                            ? blended
                                            : resourceTypeTotalForItemWithoutDistribution;

            // The calculator is selected by pool type and allocation setting only; the sell-rate
            // mode plays no part in this choice.
            var poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread));
            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeMarginSpread}].");
            }

            var factor = poolFactorCalculator.CalculateFactor(context);

            // This uses the same formula as the other margin strategies: 400 with factor 1.1 gives
            // 40. A zero factor gives 0 for every type.
            var resourceTypeAmounts = valueToDistribute.ToDictionary(k => k.Key, v => factor != 0.0m ? v.Value * factor - v.Value : 0);

            return resourceTypeAmounts;
        }
    }
}
