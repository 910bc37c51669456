/*
 * Supplies a zero overhead allocation for items that do not receive overhead spread, when
 * allocations do not receive normal spread either. Selection ignores the spread calculation type,
 * so this one strategy serves both the item-value and the resource-type-content settings.
 * CalculateAllocatedValue reads neither the item's totals nor any pool factor.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Overhead
{
    public class OverheadPoolAllocationDoNotReceiveNormalSpreadNotReceivesPoolDistributionStrategy
        : OverheadPoolAllocationPoolDistributionStrategyBase
    {
        #region Constructors
        public OverheadPoolAllocationDoNotReceiveNormalSpreadNotReceivesPoolDistributionStrategy(
        ISpreadUnitsCalculator spreadUnitsCalculator,
        ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
        IEnumerable<IPoolFactorCalculator> poolFactors)
        : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactors)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Depends on only two flags and is the counterpart of the receives strategies, which
        /// require ReceivesOverheadSpread to be true.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
            => !context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread
            && !itemContext.SpreadItem.ReceivesOverheadSpread;
        #endregion

        #region Protected Methods
        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // Keys come from CommonConstants.NonGroupResourceTypes, not from the item's totals.
            // The result therefore holds an explicit 0 for each of those types, even where the
            // item has no amount of that type.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)0m);
        }
        #endregion
    }
}
