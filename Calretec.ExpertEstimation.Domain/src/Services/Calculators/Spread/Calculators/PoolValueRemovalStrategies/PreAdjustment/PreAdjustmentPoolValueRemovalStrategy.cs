using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies.PreAdjustment
{
    /// <summary>
    /// Defines pre-adjustment pool value removal strategy.
    /// </summary>
    public class PreAdjustmentPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Removes the item's allocated pre-margin adjustment from the pool so the same amount
            // is not handed out again to the items that follow.
            context.Pools.PremarginAdjustment.RemoveResourceTypeValueFromPool(itemContext.SpreadResult.AllocatedPremarginAdjustment);
        }
    }
}
