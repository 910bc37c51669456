/*
 * Base class for risk and opportunity pool strategies. Execute stores the subclass's amounts per
 * resource type on the item's result as the allocated risk and opportunity. PoolType reports
 * RiskOpportunity, which subclasses use to choose their pool factor calculator.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.RiskAndOpportunities
{
    public abstract class RiskAndOpportunityPoolDistributionStrategyBase : PoolDistributionStrategyBase
    {
        protected abstract IDictionary<Enums.ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);
        /// <summary>
        /// Injected calculators. Only the subclasses that compute a factor search this list.
        /// </summary>
        protected IEnumerable<IPoolFactorCalculator> PoolFactorCalculators { get; }

        protected RiskAndOpportunityPoolDistributionStrategyBase(IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
        {
            PoolFactorCalculators = poolFactorCalculators;
        }

        public override Enumerations.SpreadPoolType PoolType => Enumerations.SpreadPoolType.RiskOpportunity;

        public override void Execute(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            itemContext.SpreadResult.AllocatedRiskAndOpportunity = SpreadPoolAmountOnItem(context, itemContext);
        }
    }
}
