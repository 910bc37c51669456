/*
 * Gives an item that does not receive the pre-adjustment spread a zero share. Each resource type
 * listed in CommonConstants.NonGroupResourceTypes maps to 0. The test ignores the spread
 * calculation type, so this strategy applies under any calculation type.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Premargin
{
    public class PremarginAdjustmentPoolNotReceivesPoolDistributionStrategy : PremarginAdjustmentPoolPoolDistributionStrategyBase
    {
        public PremarginAdjustmentPoolNotReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return !itemContext.SpreadItem.ReceivesPreAdjustmentSpread;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // The keys come from the constant list and not from the item's totals, so every listed
            // type gets an entry.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)0);
        }
    }
}
