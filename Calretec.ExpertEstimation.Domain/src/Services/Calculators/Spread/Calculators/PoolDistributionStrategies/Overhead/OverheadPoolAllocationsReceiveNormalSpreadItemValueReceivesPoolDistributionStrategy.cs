/*
 * Computes the normal overhead share for an item that receives overhead spread, when the
 * calculation type is ItemValue and allocations also receive normal spread. It takes the item's
 * totals, with or without allocations depending on AllocationsBeforeOverheadSpread. It then scales
 * each total by a factor from the single matching pool factor calculator.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Overhead
{
    public class
        OverheadPoolAllocationsReceiveNormalSpreadItemValueReceivesPoolDistributionStrategy : OverheadPoolAllocationPoolDistributionStrategyBase
    {
        public OverheadPoolAllocationsReceiveNormalSpreadItemValueReceivesPoolDistributionStrategy(ISpreadUnitsCalculator spreadUnitsCalculator,
            ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
            IEnumerable<IPoolFactorCalculator> poolFactors)
            : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactors)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread && context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue
                   && itemContext.SpreadItem.ReceivesOverheadSpread;
        }

        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            var totals = context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;
            // SingleOrDefault throws if more than one calculator accepts the same pool, ordering
            // flag and normal-spread flag. If none matches, the null check below throws instead.
            var poolFactor = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread, true));
            if (poolFactor == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: true, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread}].");
            }

            var factor = poolFactor.CalculateFactor(context);
            // Each value becomes its uplift, value times factor minus value, so 200 with a factor
            // of 1.15 gives 230 - 200 = 30. A zero factor yields 0 rather than the -200 the
            // formula would give, and a null value stays null.
            return totals.ToDictionary(k => k.Key, v => factor == 0 ? (decimal?)0 : (v.Value * factor) - v.Value);
        }
    }
}
