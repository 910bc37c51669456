/*
 * Computes the hidden-pool share added to a receiving item when spread is by item value and
 * allocations are kept out of normal spread. A single pool factor calculator must accept this
 * pool, the allocations-before-hidden setting and a false normal-spread flag. It supplies one
 * factor for the whole item, and every resource-type total is raised by that factor, with only the
 * increase returned.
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
    public class HiddenPoolAllocationsDoNotReceiveNormalSpreadItemValueReceivesPoolDistributionStrategy : HiddenPoolDistributionStrategyBase
    {
        public HiddenPoolAllocationsDoNotReceiveNormalSpreadItemValueReceivesPoolDistributionStrategy(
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
                   context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue &&
                   itemContext.SpreadItem.ReceivesHiddenItemSpread;
        }

        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            // With AllocationsBeforeHiddenSpread set, the base includes the allocations already
            // applied to the item; otherwise only its own base resource-type totals are spread.
            var valueToSpread = context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // SingleOrDefault returns null when no calculator matches and throws
            // InvalidOperationException when more than one does, so exactly one registered
            // calculator must accept this combination.
            IPoolFactorCalculator poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread, false));

            if (poolFactorCalculator == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: false, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread}].");
            }

            // Called without a resource type, so every entry below is scaled by the same factor.
            var factor = poolFactorCalculator.CalculateFactor(context);

            // Returns the increase, not the new total: a value of 100 with factor 1.2 gives 120 -
            // 100 = 20. A zero factor gives 0 rather than -100.
            return valueToSpread.ToDictionary(k => k.Key,
                v => factor != decimal.Zero
                ? v.Value * factor - v.Value
                : decimal.Zero);
        }
    }
}
