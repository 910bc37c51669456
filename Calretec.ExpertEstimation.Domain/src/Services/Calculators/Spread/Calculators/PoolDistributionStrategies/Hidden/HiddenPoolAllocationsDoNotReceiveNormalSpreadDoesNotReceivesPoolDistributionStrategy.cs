/*
 * Supplies the hidden-pool amount for an item that does not receive hidden spread while the
 * settings keep allocations out of normal spread. The selection test ignores the spread
 * calculation type, so it matches item-value and resource-type-content calculations alike. The
 * amount is a fixed zero per resource type, and no pool factor calculator is used.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Hidden
{
    public class HiddenPoolAllocationsDoNotReceiveNormalSpreadDoesNotReceivesPoolDistributionStrategy
        : HiddenPoolDistributionStrategyBase
    {
        public HiddenPoolAllocationsDoNotReceiveNormalSpreadDoesNotReceivesPoolDistributionStrategy(
            ISpreadUnitsCalculator spreadUnitsCalculator,
            ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
            IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
            : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactorCalculators)
        {
        }

        /// <summary>
        /// Matches only when both AllocationsReceiveNormalSpread and the item's
        /// ReceivesHiddenItemSpread are false.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            return !context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread &&
                   !itemContext.SpreadItem.ReceivesHiddenItemSpread;
        }

        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            // Keys come from NonGroupResourceTypes rather than from the item's totals, so the key
            // set is the same whatever the item holds, and each key maps to zero.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?) decimal.Zero);
        }
    }
}
