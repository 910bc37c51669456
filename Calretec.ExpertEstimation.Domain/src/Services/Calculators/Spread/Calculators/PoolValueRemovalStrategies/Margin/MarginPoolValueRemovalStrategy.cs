using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies.Margin
{
    /// <summary>
    /// Defines margin pool value removal strategy.
    /// </summary>
    public class MarginPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Removes the item's allocated margin from the margin pool so later items are spread
            // only the margin that remains.
            context.Pools.Margin.RemoveResourceTypeValueFromPool(itemContext.SpreadResult.AllocatedMargin);
        }
    }
}
