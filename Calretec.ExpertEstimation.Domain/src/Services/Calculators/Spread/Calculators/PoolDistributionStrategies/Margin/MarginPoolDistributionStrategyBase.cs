/*
 * Margin-pool strategies share this base. Execute asks the subclass for one spread item's margin
 * amount per resource type and stores that dictionary as the item's AllocatedMargin, while
 * PoolType reports the margin pool. The pool factor calculators are only kept here for subclasses
 * to use.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Margin
{
    public abstract class MarginPoolDistributionStrategyBase : PoolDistributionStrategyBase
    {
        protected abstract IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);

        protected IEnumerable<IPoolFactorCalculator> PoolFactorCalculators { get; }

        protected MarginPoolDistributionStrategyBase(IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
        {
            PoolFactorCalculators = poolFactorCalculators;
        }

        public override SpreadPoolType PoolType => SpreadPoolType.Margin;

        public override void Execute(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // The dictionary is assigned as is, not merged, so whatever margin the item held
            // before is replaced.
            itemContext.SpreadResult.AllocatedMargin = SpreadPoolAmountOnItem(context, itemContext);
        }
    }
}
