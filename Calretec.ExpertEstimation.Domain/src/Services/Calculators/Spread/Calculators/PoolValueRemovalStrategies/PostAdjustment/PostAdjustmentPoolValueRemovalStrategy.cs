using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies.PostAdjustment
{
    /// <summary>
    /// Defines post-adjustment pool value removal strategy.
    /// </summary>
    public class PostAdjustmentPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Removes the item's allocated post-margin adjustments from the pool; later items then
            // share only the remainder.
            context.Pools.PostmarginAdjustment.RemoveResourceTypeValueFromPool(itemContext.SpreadResult.AllocatedPostmarginAdjustments);
        }
    }
}
