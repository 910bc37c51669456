/*
 * Works out how much the overhead pool adds to each resource-type total of an item, for the case
 * where allocations do not receive normal spread, the spread is calculated by item value, and the
 * item receives overhead spread. CalculateAllocatedValue first picks the item's totals, either
 * with allocations or the base totals, according to AllocationsBeforeOverheadSpread. It then finds
 * the pool factor calculator that matches that setting with normal spread set to false. A single
 * factor for the whole item turns each total into its uplift.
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
    public class OverheadPoolAllocationDoNotReceiveNormalSpreadItemValueReceivesPoolDistributionStrategy :
        OverheadPoolAllocationPoolDistributionStrategyBase
    {
        #region Constructors
        public OverheadPoolAllocationDoNotReceiveNormalSpreadItemValueReceivesPoolDistributionStrategy(
        ISpreadUnitsCalculator spreadUnitsCalculator,
        ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
        IEnumerable<IPoolFactorCalculator> poolFactors)
        : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactors)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Matches only when allocations are kept out of normal spread, the calculation type is
        /// ItemValue and the item receives overhead spread. The not-receives strategy tests the
        /// opposite value of ReceivesOverheadSpread, so the two never match the same item.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
            => !context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread
            && context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue
            && itemContext.SpreadItem.ReceivesOverheadSpread;
        #endregion

        #region Protected Methods
        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            var amounts = context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // SingleOrDefault throws if more than one calculator matches. If none matches, the
            // null becomes an ExpertEstimationException that names the pool and both flags.
            var factorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread, false))
                    ?? throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: false, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread}].");

            // One factor serves every resource type here, whereas the ResourceTypeContent variant
            // asks for a factor per type.
            var factor = factorCalculator.CalculateFactor(context);

            // Each entry becomes amount × factor − amount, which is only the part added on top:
            // 200 with factor 1.05 gives 210 − 200 = 10. A zero factor yields 0 rather than −200,
            // and a null amount stays null.
            var result = amounts.ToDictionary
            (
                k => k.Key,
                v => factor != 0
                    ? (v.Value * factor) - v.Value
                    : 0m
            );

            return result;
        }
        #endregion
    }

}
