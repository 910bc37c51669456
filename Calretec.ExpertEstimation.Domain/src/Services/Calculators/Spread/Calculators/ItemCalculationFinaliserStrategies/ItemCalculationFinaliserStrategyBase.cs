/*
 * Template for the finaliser strategies. Execute checks UseThisStrategy, runs the subclass's
 * ExecuteInternal and, for direct-cost contexts, writes CalculationOutputResult into the project
 * results keyed by the item id, replacing any earlier entry.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;

public abstract class ItemCalculationFinaliserStrategyBase : IItemCalculationFinaliserStrategy
{
    public abstract bool UseThisStrategy(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);

    protected abstract void ExecuteInternal(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);

    public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
    {
        // A strategy that does not match returns without touching either context.
        if (!UseThisStrategy(itemContext, context))
        {
            return;
        }

        ExecuteInternal(itemContext, context);

        if (itemContext is IDirectCostSpreadItemCalculatorContext)
        {
            context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[itemContext.SpreadItem.Id] = itemContext.CalculationOutputResult;
        }
    }
}
