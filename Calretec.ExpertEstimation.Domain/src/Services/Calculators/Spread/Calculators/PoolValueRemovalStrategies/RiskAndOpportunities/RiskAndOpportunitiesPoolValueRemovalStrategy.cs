using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies.RiskAndOpportunities
{
    /// <summary>
    /// Defines risk and opportunities pool value removal strategy.
    /// </summary>
    public class RiskAndOpportunitiesPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Takes this item's allocated risk and opportunity share out of the remaining pool, so
            // later items are spread only what is left rather than the full original amount.
            context.Pools.RiskAndOpportunity.RemoveResourceTypeValueFromPool(itemContext.SpreadResult.AllocatedRiskAndOpportunity);
        }
    }
}
