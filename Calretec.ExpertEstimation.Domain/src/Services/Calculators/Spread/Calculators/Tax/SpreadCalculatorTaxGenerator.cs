/*
 * Applies tax to each per-item spread result in the project by finding the matching direct cost
 * item in the context and passing both to the one injected strategy that accepts that item.
 * Strategies write their tax fields onto the result object in place. Processing stops with an
 * ExpertEstimationException if a result has no matching item or no strategy accepts the item.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax.Strategies;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax
{
    public class SpreadCalculatorTaxGenerator : ISpreadCalculatorTaxGenerator
    {
        private readonly IEnumerable<ISpreadCalculatorTaxGeneratorStrategy> _strategies;

        public SpreadCalculatorTaxGenerator(IEnumerable<ISpreadCalculatorTaxGeneratorStrategy> strategies)
        {
            _strategies = strategies;
        }

        public void CalculateTaxForItems(ISpreadCalculatorContext context)
        {
            foreach (var calculatedItem in context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById)
            {
                if (context.DirectCostScheduleItemsById.TryGetValue(calculatedItem.Key,
                        out var item))
                {
                    var resultCalc = calculatedItem.Value;

                    // SingleOrDefault needs at most one strategy to accept an item; if two accept,
                    // it throws InvalidOperationException rather than the domain exception.
                    var strategy =
                        _strategies.SingleOrDefault(s => s.UseThisStrategy(item));

                    if (strategy == null)
                    {
                        throw new ExpertEstimationException(
                            $"Strategy for Tax Generation not found (ItemType:{item.ItemType} ItemMode:{item.Mode}");
                    }

                    strategy.CalculateTax(resultCalc, item, context);
                }
                else
                {
                    throw new ExpertEstimationException(
                        $"Direct Cost Schedule Item Calculated results not found for Id: {calculatedItem.Key}");
                }
            }
        }
    }
}
