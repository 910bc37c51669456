/*
 * Finalises provisional direct-cost items of any item type. Only the sell total is set, to the
 * item's provisional sum rounded to the configured sell-total decimal places. A missing
 * provisional sum gives zero, and no sell rate, markup or pool step is applied.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;

public class ProvisionalSumItemCalculationFinaliserStrategy : ItemCalculationFinaliserStrategyBase
{
    public override bool UseThisStrategy(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        => itemContext.SpreadItem.Mode == CostScheduleItemMode.Provisional &&
           itemContext is IDirectCostSpreadItemCalculatorContext;

    protected override void ExecuteInternal(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
    {
        // decimal.Round without a MidpointRounding argument rounds halves to even, so 12.345 to
        // two places gives 12.34 and 12.355 gives 12.36.
        itemContext.CalculationOutputResult = new DirectCostScheduleItemSpreadResult
        {
            SellTotal = decimal.Round(itemContext.SpreadItem.ProvisionalSum.GetValueOrDefault(), context.SpreadCalculatorSettings.SellTotalRoundToDecimalPlaces)
        };
    }
}
