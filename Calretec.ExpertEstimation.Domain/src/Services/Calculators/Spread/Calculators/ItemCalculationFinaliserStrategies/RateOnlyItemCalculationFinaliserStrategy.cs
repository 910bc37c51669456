/*
 * Finalises non-provisional rate-only direct-cost items. The output carries only the rounded sell
 * rate, with no sell total, pool or quantity steps. A message is added when the sell rate falls
 * below the estimated rate, and effective markup is measured on rates rather than on totals.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;

public class RateOnlyItemCalculationFinaliserStrategy : ItemCalculationFinaliserStrategyBase
{
    public override bool UseThisStrategy(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        => itemContext.SpreadItem.ItemType == CostScheduleItemType.RateOnly &&
           itemContext.SpreadItem.Mode != CostScheduleItemMode.Provisional &&
           itemContext is IDirectCostSpreadItemCalculatorContext;

    protected override void ExecuteInternal(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
    {
        itemContext.CalculationOutputResult = new DirectCostScheduleItemSpreadResult
        {
            SellRate = itemContext.SpreadResult.RoundedSellRate
        };

        // This is the same below-estimate check as for contributing items; a null sell rate
        // compares false and adds no message.
        if (itemContext is IDirectCostSpreadItemCalculatorContext itemCtx &&
            itemContext.CalculationOutputResult.SellRate < itemContext.SpreadItem.EstimatedRate)
        {
            context.AddProjectMessage(new SpreadCalcSellRateSmallerThanEstimatedRateProjectMessage(
                itemCtx.DirectCostSpreadItem.LineNumber,
                itemContext.SpreadItem.Id));
        }

        // A zero estimated rate skips the markup to avoid dividing by zero. For example, a sell
        // rate of 55 against an estimated rate of 50 gives (55 - 50) / 50 = 0.1 before Round.
        if (itemContext.SpreadItem.EstimatedRate != decimal.Zero)
        {
            itemContext.CalculationOutputResult.EffectiveMarkup = (itemContext.CalculationOutputResult.SellRate.Value - itemContext.SpreadItem.EstimatedRate) / itemContext.SpreadItem.EstimatedRate;
            itemContext.CalculationOutputResult.EffectiveMarkup = itemContext.CalculationOutputResult.EffectiveMarkup.Value.Round();
        }
    }
}
