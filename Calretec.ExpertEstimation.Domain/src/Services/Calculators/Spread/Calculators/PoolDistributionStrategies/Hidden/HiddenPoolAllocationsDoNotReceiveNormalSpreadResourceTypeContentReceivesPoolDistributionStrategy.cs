/*
 * Computes the hidden-pool share added to a receiving item when spread is by resource-type content
 * and allocations are kept out of normal spread. Unlike the item-value variant, it asks the pool
 * factor calculator for a separate factor for each resource type. Each total is scaled by its own
 * type's factor, and only the increase is returned.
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
    public class HiddenPoolAllocationsDoNotReceiveNormalSpreadResourceTypeContentReceivesPoolDistributionStrategy :
        HiddenPoolDistributionStrategyBase
    {
        public HiddenPoolAllocationsDoNotReceiveNormalSpreadResourceTypeContentReceivesPoolDistributionStrategy(
            ISpreadUnitsCalculator spreadUnitsCalculator,
            ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
            IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
            : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            return !context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread &&
                   context.SpreadCalculatorSettings.SpreadCalculationType ==
                   SpreadCalculationType.ResourceTypeContent &&
                   itemContext.SpreadItem.ReceivesHiddenItemSpread;
        }

        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            // The AllocationsBeforeHiddenSpread flag decides whether the spread base already
            // includes the allocations on the item or holds only its base resource-type totals.
            var valueToSpread = context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // Selection uses the same arguments as the item-value variant, with false as the
            // normal-spread flag. No match reaches the exception below, and several matches make
            // SingleOrDefault throw.
            IPoolFactorCalculator poolFactorCalculator =
                PoolFactorCalculators.SingleOrDefault(s =>
                    s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread, false));

            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: false, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread}].");
            }


            return valueToSpread.ToDictionary(k => k.Key, v =>
            {
                // Evaluated once per key of the spread base, so a resource type absent from the
                // base gets neither a factor nor an entry.
                var factor = poolFactorCalculator.CalculateFactor(context, v.Key);

                // Example: a type valued 200 with factor 1.1 gives 220 - 200 = 20, while a type
                // whose factor is 0 gives 0 instead of -200. Under nullable arithmetic, a null
                // operand yields a null entry.
                return factor != decimal.Zero
                    ? v.Value * factor - v.Value
                    : decimal.Zero;
            });
        }
    }
}
