/*
 * Base class for strategies of the post-adjustment pool. Execute asks the subclass for an amount
 * per resource type and stores the dictionary on the item's spread result as its allocated
 * post-margin adjustments. Subclasses supply UseThisStrategy and SpreadPoolAmountOnItem. The
 * injected pool factor calculators are kept here for subclasses to use.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Postmargin
{
    public abstract class PostMarginAdjustmentPoolDisributionStrategyBase : PoolDistributionStrategyBase
    {
        protected abstract IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);
        protected IEnumerable<IPoolFactorCalculator> PoolFactorCalculators { get; }

        protected PostMarginAdjustmentPoolDisributionStrategyBase(IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
        {
            PoolFactorCalculators = poolFactorCalculators;
        }

        public override Enumerations.SpreadPoolType PoolType => Enumerations.SpreadPoolType.PostAdjustment;

        public override void Execute(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // The returned dictionary is assigned as it is and replaces any earlier value on this
            // item's result.
            itemContext.SpreadResult.AllocatedPostmarginAdjustments = SpreadPoolAmountOnItem(context, itemContext);
        }
    }
}
