/*
 * Works out the overhead share of each resource type's total for one spread item. UseThisStrategy
 * selects it only when allocations receive normal spread, the calculation type is
 * ResourceTypeContent, and the item receives overhead spread. CalculateAllocatedValue first picks
 * which totals to use. It then finds the single matching pool factor calculator and turns each
 * type's total into its overhead amount.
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
    /// <summary>
    /// Chosen when allocations receive the normal spread, the spread is by resource content, and
    /// the item receives overhead spread.
    /// </summary>
    public class
        OverheadPoolAllocationsReceiveNormalSpreadResourceTypeContentReceivesPoolDistributionStrategy : OverheadPoolAllocationPoolDistributionStrategyBase
    {
        public OverheadPoolAllocationsReceiveNormalSpreadResourceTypeContentReceivesPoolDistributionStrategy(ISpreadUnitsCalculator spreadUnitsCalculator, ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator, IEnumerable<IPoolFactorCalculator> poolFactors) : base(
            spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactors)
        {
        }

        /// <summary>
        /// All three conditions must hold. The item-value strategy's condition differs only in
        /// requiring ItemValue instead of ResourceTypeContent.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread && context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent
                   && itemContext.SpreadItem.ReceivesOverheadSpread;
        }

        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // With AllocationsBeforeOverheadSpread, overhead is taken on totals that already
            // include allocations; otherwise it is taken on the item's base totals alone.
            var totals = context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;
            // Exactly one calculator may match the overhead pool, this
            // AllocationsBeforeOverheadSpread value and normal spread. More than one makes
            // SingleOrDefault throw, and none throws just below.
            var poolFactor = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread, true));
            if (poolFactor == null)
            {
                throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: true, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread}].");
            }

            // Unlike the total-value strategy, the factor is computed separately for each resource
            // type, so each type can carry a different overhead rate; a zero factor for a type
            // gives 0 for that type.
            var result = totals.ToDictionary(k => k.Key, v =>
            {
                // The resource type key is passed along, so the calculator can return a different
                // factor for each type.
                var factor = poolFactor.CalculateFactor(context, v.Key);
                // For example, a total of 200 with factor 1.1 gives 20; a null total stays null.
                return factor == 0 ? (decimal?)0 : (v.Value * factor) - v.Value;
            });
            return result;
        }
    }
}
