/*
 * Works out the overhead pool's uplift per resource type for items that receive overhead spread,
 * when allocations do not receive normal spread and the calculation type is ResourceTypeContent.
 * The item's totals are chosen by AllocationsBeforeOverheadSpread, and one pool factor calculator
 * is located with normal spread set to false. That calculator is then asked for a separate factor
 * for each resource type, so types can be raised by different rates.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Overhead
{
    public class OverheadPoolAllocationDoNotReceiveNormalSpreadResourceTypeContentReceivesPoolDistributionStrategy :
        OverheadPoolAllocationPoolDistributionStrategyBase
    {
        #region Constructors
        public OverheadPoolAllocationDoNotReceiveNormalSpreadResourceTypeContentReceivesPoolDistributionStrategy(
        ISpreadUnitsCalculator spreadUnitsCalculator,
        ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
        IEnumerable<IPoolFactorCalculator> poolFactors)
        : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactors)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Differs from the item-value strategy only in the calculation type it tests. The shared
        /// false flags on allocations and ReceivesOverheadSpread keep the not-receives strategy
        /// out.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
            => !context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread
            && context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent
            && itemContext.SpreadItem.ReceivesOverheadSpread;
        #endregion

        #region Protected Methods
        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // When AllocationsBeforeOverheadSpread is set, the uplift applies to totals that
            // already include allocations; otherwise it applies to the item's base totals.
            var amounts = context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // Throws on more than one match; no match becomes an ExpertEstimationException that
            // carries the pool and flags.
            var factorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread, false))
                    ?? throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: false, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread}].");

            var result = amounts.ToDictionary
            (
                k => k.Key,
                v =>
                {
                    // Passing the key makes the calculator run once per entry, so each resource
                    // type gets its own factor.
                    var factor = factorCalculator.CalculateFactor(context, v.Key);

                    // A type with 100 and factor 1.2 gives 20, while another with 50 and factor
                    // 1.1 gives 5. A zero factor gives 0 for that type alone instead of minus its
                    // amount, and a null amount stays null.
                    return factor != 0
                        ? (v.Value * factor) - v.Value
                        : 0m;
                }
            );

            return result;
        }
        #endregion
    }
}
