/*
 * Computes the hidden-pool share added to a receiving item when spread is by item value and
 * allocations also receive normal spread. It follows the variant for the opposite setting, except
 * that the pool factor calculator is selected with true as the normal-spread flag. A different
 * factor calculator can therefore supply the single item-wide factor.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Hidden
{
    public class HiddenPoolAllocationsReceiveNormalSpreadItemValueReceivesPoolDistributionStrategy : HiddenPoolDistributionStrategyBase
    {
        public HiddenPoolAllocationsReceiveNormalSpreadItemValueReceivesPoolDistributionStrategy(
            ISpreadUnitsCalculator spreadUnitsCalculator,
            ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
            IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
            : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread &&
                   context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue &&
                   itemContext.SpreadItem.ReceivesHiddenItemSpread;
        }

        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            // AllocationsBeforeHiddenSpread picks the base: either the totals including the
            // allocations on the item, or only its base resource-type totals.
            var valueToSpread = context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // Exactly one calculator must accept this pool, the allocation setting and a true
            // normal-spread flag. No match leads to the exception below, and more than one makes
            // SingleOrDefault throw.
            IPoolFactorCalculator poolFactorCalculator =
                PoolFactorCalculators.SingleOrDefault(
                    s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread,
                        true));

            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: true, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread}].");
            }


            // Computed once before the dictionary is built and shared by every resource type.
            var factor = poolFactorCalculator.CalculateFactor(context);
            // Yields only the added amount: 50 with factor 1.3 becomes 65 - 50 = 15. A zero factor
            // yields 0, so the item is not reduced by its whole value.
            return valueToSpread.ToDictionary(k => k.Key,
                v => factor != decimal.Zero
                ? (v.Value * factor) - v.Value
                : decimal.Zero);
        }
    }
}
