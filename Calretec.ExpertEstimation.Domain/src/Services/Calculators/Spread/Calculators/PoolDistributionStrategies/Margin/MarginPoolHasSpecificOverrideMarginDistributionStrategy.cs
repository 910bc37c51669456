/*
 * Handles margin for spread items that carry their own override margin. Such an item is recognised
 * by its id in the context's override map, and it gets a zero amount from the margin pool for
 * every non-group resource type.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Margin
{
    public class MarginPoolHasSpecificOverrideMarginDistributionStrategy : MarginPoolDistributionStrategyBase
    {
        public MarginPoolHasSpecificOverrideMarginDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // Selection depends only on whether the key is present, so an override entry with any
            // value, including zero, still routes the item here.
            return context.OverrideMarginByItemId.ContainsKey(itemContext.SpreadItem.Id);
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // The zeros mean this item takes nothing from the margin pool for each non-group
            // resource type.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(i => i, i => (decimal?)0);
        }
    }
}
