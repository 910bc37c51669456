/*
 * Fills in an empty DirectCostScheduleItemSpreadResult for every direct cost item id in the
 * context that has no spread result yet, so each item ends up with an entry.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.InvalidItems;

public class InvalidItemSpreadResultGenerator : IInvalidItemSpreadResultGenerator
{
    public void GenerateEmptySpreadResultsForNonContributingItems(ISpreadCalculatorContext context)
    {
        var itemIds = context.DirectCostScheduleItemsById.Keys;
        var resultIds = context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById.Keys;

        // ToHashSet collects all missing ids before the loop adds keys to the dictionary that the
        // lazy Except reads from.
        foreach (var id in itemIds.Except(resultIds).ToHashSet())
        {
            context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[id] = new DirectCostScheduleItemSpreadResult();
        }
    }
}
