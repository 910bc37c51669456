/*
 * Base class for pre-adjustment pool strategies. Execute stores the subclass's amounts per
 * resource type on the item's result as the allocated pre-margin adjustment. PoolType reports
 * Preadjustment, and subclasses pass that value when they choose a pool factor calculator.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Premargin
{
    public abstract class PremarginAdjustmentPoolPoolDistributionStrategyBase : PoolDistributionStrategyBase
    {
        protected abstract IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);
        /// <summary>
        /// Injected calculators. Only the subclasses that compute a factor search this list.
        /// </summary>
        protected IEnumerable<IPoolFactorCalculator> PoolFactorCalculators { get; }

        protected PremarginAdjustmentPoolPoolDistributionStrategyBase(IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
        {
            PoolFactorCalculators = poolFactorCalculators;
        }

        public override Enumerations.SpreadPoolType PoolType => Enumerations.SpreadPoolType.Preadjustment;

        public override void Execute(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            itemContext.SpreadResult.AllocatedPremarginAdjustment = SpreadPoolAmountOnItem(context, itemContext);
        }
    }
}
