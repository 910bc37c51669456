/*
 * Gives a zero margin for every non-group resource type to any spread item that does not receive
 * margin spread and has no margin override.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Margin
{
    public class MarginPoolNotReceivesPoolDistributionStrategy : MarginPoolDistributionStrategyBase
    {
        public MarginPoolNotReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        /// <summary>
        /// Unlike the receiving strategies, calculation type and sell-rate mode are not checked, so
        /// this strategy matches every non-receiving, non-overridden item.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return !itemContext.SpreadItem.ReceivesMarginSpread
                && !context.OverrideMarginByItemId.ContainsKey(itemContext.SpreadItem.Id);
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // Builds a new dictionary keyed by each entry of NonGroupResourceTypes, each valued 0.
            // Those types therefore appear with explicit zeros instead of being absent.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)0);
        }
    }
}
