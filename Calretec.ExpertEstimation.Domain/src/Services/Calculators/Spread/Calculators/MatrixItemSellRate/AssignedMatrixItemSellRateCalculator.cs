/*
 * Sets the sell rate of one matrix item that has schedule items assigned to it, then passes the
 * item to the rounding calculator. Assigned items that are not RateOnly give a quantity-weighted
 * rate: their summed sell totals divided by their summed quantity. Only when every assigned item
 * is RateOnly does it fall back to averaging the sell rates already recorded for those items.
 * Rounding runs last, so it always sees the rate just set.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate
{
    public class AssignedMatrixItemSellRateCalculator : IAssignedMatrixItemSellRateCalculator
    {
        private readonly ISpreadRoundingCalculator _spreadRoundingCalculator;

        public AssignedMatrixItemSellRateCalculator(ISpreadRoundingCalculator spreadRoundingCalculator)
        {
            _spreadRoundingCalculator = spreadRoundingCalculator;
        }

        public void Calculate(IMatrixItemSellRateCalculatorItemContext itemContext,
                              ISpreadCalculatorContext context)
        {
            // The assigned items are split so that RateOnly items count only when no other kind of
            // item is present.
            var scheduleItemsWithManuallySetSellRates = itemContext.AssignedItems.Where(i => i.ItemType == Enums.CostScheduleItemType.RateOnly).ToArray();
            var scheduleItemsWithCalculatedSellRates = itemContext.AssignedItems.Except(scheduleItemsWithManuallySetSellRates).ToArray();

            if (scheduleItemsWithCalculatedSellRates.Any())
            {
                var quantity = scheduleItemsWithCalculatedSellRates.Sum(i => i.Quantity);
                // Assigned items come from a lookup that MatrixSellRateCalculator builds only from
                // ids that have spread results, so this indexer expects to find each id; a null
                // SellTotal counts as 0.
                var totalSell = scheduleItemsWithCalculatedSellRates.Sum(i => context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[i.Id].SellTotal.GetValueOrDefault());

                // Quantities 2 and 3 with sell totals 100 and 200 give 300 / 5 = 60; a zero total
                // quantity gives 0 instead of dividing by zero.
                itemContext.CalculatedSellRate = quantity.IsZero() ? 0 : totalSell / quantity;
            }
            else
            {
                // Average over nullable decimals skips null rates, so rates 10, null and 20 give
                // 15; with no rates it yields null, which becomes 0.
                itemContext.CalculatedSellRate = scheduleItemsWithManuallySetSellRates
                                                    .Where(i => context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById.ContainsKey(i.Id))
                                                    .Average(i => context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[i.Id].SellRate)
                                                    .GetValueOrDefault();
            }

            _spreadRoundingCalculator.CalculateRoundedMatrixItemSellRate(itemContext, context);
        }
    }
}
