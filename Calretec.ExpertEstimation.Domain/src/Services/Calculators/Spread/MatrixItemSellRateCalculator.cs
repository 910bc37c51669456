/*
 * Derives a sell rate for matrix items from the spread results of the direct cost schedule items
 * assigned to them. Calculate groups schedule items by matrix item identifier. For each matrix,
 * items with at least one visible schedule item are priced through AssignSellRate, which also
 * records the schedule items their rate came from. Items with no visible schedule item are set
 * aside and, once the matrix is done, priced from a markup averaged over those recorded items,
 * either a plain rate-only average or a quantity-weighted one. Each rate passes through
 * ApplyRounding, where the number of decimal places depends on which quantity bracket the item
 * falls in.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class MatrixItemSellRateCalculator : IMatrixItemSellRateCalculator
    {
        /// <summary>
        /// Returns null, not a partial dictionary, if any project message is at error level or if
        /// cancellation is seen before any matrix or matrix item. Otherwise the result holds one
        /// entry per matrix that has calculated item results, keyed by matrix Id.
        /// </summary>
        public IDictionary<System.Guid, MatrixSpreadResults> Calculate(SpreadCalculatorContext context)
        {
            if (context.ProjectMessages.Any(i => i.Level == ProjectMessageLevel.Error))
            {
                return null;
            }

            IDictionary<System.Guid, MatrixSpreadResults> spreadResultsByMatrixId = new Dictionary<System.Guid, MatrixSpreadResults>();

            // Only schedule items that have a matrix item identifier, a calculation result and a
            // spread result are kept, so any item lacking a result plays no part in pricing.
            // Indexing the lookup with a key it does not hold yields an empty sequence rather than
            // throwing.
            var directCostScheduleItemsByMatrixItemIdentifier = context.DirectCostScheduleItems
                .Where(i =>
                    i.MatrixItemIdentifier != null
                    && context.DirectCostScheduleItemCalculationResultsById.ContainsKey(i.Id)
                    && context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById.ContainsKey(i.Id))
                .Select(i => new DirectCostScheduleItemWithResults()
                {
                    Id = i.Id,
                    Item = i,
                    ItemResult = context.DirectCostScheduleItemCalculationResultsById[i.Id],
                    SpreadResult = context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[i.Id],
                })
                .ToLookup(k => k.Item.MatrixItemIdentifier);

            foreach (Matrix matrix in context.Matrices)
            {
                if (context.CancellationToken.IsCancellationRequested)
                {
                    return null;
                }

                // A matrix with no calculated item results under its name gets no entry in the
                // output at all.
                if (!context.MatrixItemResultsByMatrixName.ContainsKey(matrix.Name))
                {
                    continue;
                }

                var matrixItemSpreadResults = new List<MatrixItemSpreadResult>();
                var allocatableMatrixItems = new List<MatrixItem>();
                // Maps each priced result to the schedule items its rate was taken from; the
                // unallocated-item step reads these to derive its markup.
                var allocatedMatrixItems = new Dictionary<MatrixItemSpreadResult, DirectCostScheduleItemWithResults[]>();

                foreach (MatrixItem matrixItem in matrix.MatrixItemList.Items)
                {
                    if (context.CancellationToken.IsCancellationRequested)
                    {
                        return null;
                    }

                    var matrixItemIdentifier = new MatrixItemIdentifier(matrix.Name, matrixItem.MatrixItemName);
                    DirectCostScheduleItemWithResults[] itemsForMatrixItem = directCostScheduleItemsByMatrixItemIdentifier[matrixItemIdentifier].ToArray();

                    // True both when no schedule items point at this matrix item and when every
                    // one of them is hidden; such items are priced later from the average markup.
                    if (!itemsForMatrixItem.Any(i => !i.Item.IsHidden))
                    {
                        allocatableMatrixItems.Add(matrixItem);
                    }
                    else
                    {
                        var matrixItemSpreadResult = new MatrixItemSpreadResult { MatrixItemName = matrixItem.MatrixItemName };

                        // The Single call throws if the matrix has no template with the item's
                        // template Id, or more than one.
                        AssignSellRate(
                            matrixItemSpreadResult,
                            context.SpreadCalculatorSettings,
                            matrix.MatrixCostEstimateTemplateList.Items.Single(t => t.Id == matrixItem.MatrixCostEstimateTemplateId),
                            itemsForMatrixItem,
                            context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById,
                            allocatedMatrixItems);

                        matrixItemSpreadResults.Add(matrixItemSpreadResult);
                    }
                }

                // ToDictionary throws if two results in the matrix share an item name. The later
                // lookups by name throw if an unallocated item has no result here.
                Dictionary<string, IMatrixItemCalculationResult> matrixResultsForMatrix = context.MatrixItemResultsByMatrixName[matrix.Name]
                    .Results
                    .ToDictionary(k => k.MatrixItemName);

                // Unallocated items are appended after the directly priced ones, so the output
                // order differs from the matrix's own item order.
                matrixItemSpreadResults.AddRange(ApplyAverageSellRateMarkupForUnallocatedMatrixItem(allocatableMatrixItems, context.SpreadCalculatorSettings, matrixResultsForMatrix, allocatedMatrixItems));

                // Add throws if two matrices in the context carry the same Id.
                spreadResultsByMatrixId.Add(matrix.Id, new MatrixSpreadResults()
                {
                    MatrixId = matrix.Id,
                    MatrixName = matrix.Name,
                    ItemResults = matrixItemSpreadResults
                });
            }

            return spreadResultsByMatrixId;
        }

        /// <summary>
        /// Computes one matrix item's rate from its included, visible schedule items, records which
        /// items were used in allocatedMatrixItem, and stores the rounded rate on the result. If
        /// non-RateOnly items exist, only they are used. Otherwise the sell rates of the RateOnly
        /// items are averaged, skipping items without a spread result and falling back to 0 when
        /// none has a value.
        /// </summary>
        private void AssignSellRate(
            MatrixItemSpreadResult matrixItemSpreadResult,
            SpreadCalculatorSettings spreadCalculatorSettings,
            MatrixCostEstimateTemplate matrixCostEstimateTemplate,
            DirectCostScheduleItemWithResults[] scheduleItemsAssignedToMatrixItem, 
            IDictionary<System.Guid, IDirectCostScheduleItemSpreadResult> directCostScheduleItemSpreadResultsByItemId,
            Dictionary<MatrixItemSpreadResult, DirectCostScheduleItemWithResults[]> allocatedMatrixItem)
        {
            var matrixItemQuantity = matrixCostEstimateTemplate.Quantity;

            // Stays empty when no schedule item is both included and visible, so the entry
            // recorded for a zero rate carries no schedule items.
            DirectCostScheduleItemWithResults[] itemsOfForFunctionSchedulingForOverride = Enumerable.Empty<DirectCostScheduleItemWithResults>().ToArray();
            DirectCostScheduleItemWithResults[] itemsForSellRateCalculation = scheduleItemsAssignedToMatrixItem
                .Where(i => i.Item.IsIncluded && !i.Item.IsHidden)
                .ToArray();

            decimal sellRate;

            if (itemsForSellRateCalculation.Any())
            {
                DirectCostScheduleItemWithResults[] functionScheduleItems = itemsForSellRateCalculation
                    .Where(i => i.Item.ItemType == CostScheduleItemType.RateOnly)
                    .ToArray();
                var rateScheduleItemCollemctionItems = itemsForSellRateCalculation
                    .Except(functionScheduleItems)
                    .ToArray();

                if (rateScheduleItemCollemctionItems.Any())
                {
                    // Since we are already in the 'Matrix Item has assigned direct cost schedule items'
                    // condition, there is no NPE risk with the calculation of 'itemSellRate'

                    decimal itemQtySum = rateScheduleItemCollemctionItems.Sum(i => i.ItemResult.Quantity.GetValueOrDefault());
                    // The rate is total sell over total quantity. For example, items with
                    // quantities 10 and 5 and sell totals 200 and 100 give 300 / 15 = 20. A zero
                    // quantity sum gives 0 rather than dividing.
                    decimal itemSellRateSum = rateScheduleItemCollemctionItems.Sum(i => directCostScheduleItemSpreadResultsByItemId[i.Id].SellTotal.GetValueOrDefault());

                    sellRate = itemQtySum.IsZero()
                        ? decimal.Zero
                        : itemSellRateSum / itemQtySum;

                    itemsOfForFunctionSchedulingForOverride = rateScheduleItemCollemctionItems;

                    // Assign sell rate to all schedule items that were used in calculation
                }
                else
                {
                    // There are only function items

                    sellRate = functionScheduleItems.Average(i => directCostScheduleItemSpreadResultsByItemId.ContainsKey(i.Id) ? directCostScheduleItemSpreadResultsByItemId[i.Id].SellRate : null) ?? 0;

                    // Assign sell rate to function schedule items that were used in calculation
                    itemsOfForFunctionSchedulingForOverride = functionScheduleItems;
                }
            }
            else
            {
                sellRate = 0;
            }

            // The entry is recorded even for a zero rate, so this matrix item still counts as
            // allocated when the unallocated items are priced.
            allocatedMatrixItem.Add(matrixItemSpreadResult, itemsOfForFunctionSchedulingForOverride);

            // Rounding is chosen by the template's quantity, not by the schedule items'
            // quantities.
            matrixItemSpreadResult.SellRate = ApplyRounding(matrixItemQuantity, sellRate, spreadCalculatorSettings);
        }

        /// <summary>
        /// Picks the bracket with the smallest ValueUpTo strictly above qty. For example, with
        /// brackets up to 10 (2 places) and up to 100 (1 place), a qty of 10 falls into the 100
        /// bracket and rounds to 1 place.
        /// </summary>
        private decimal ApplyRounding(decimal qty, decimal rate, SpreadCalculatorSettings calculatorSettings)
        {
            SpreadCalculatorSettingBracket maxBracket = calculatorSettings.RoundingBrackets
                .Where(r => qty < r.ValueUpTo)
                .OrderBy(r => r.ValueUpTo)
                .FirstOrDefault();

            // When qty is not below any bracket, the bracket whose ValueUpTo is int.MaxValue is
            // used, if one exists.
            if (maxBracket == null)
            {
                maxBracket = calculatorSettings.RoundingBrackets
                    .FirstOrDefault(b => b.ValueUpTo == int.MaxValue);
            }

            // With no matching bracket at all, the rate is rounded to 0 decimal places.
            int roundToDecimalPlace = maxBracket?.RoundToDecimalPlaces ?? 0;

            // A null result from either rounding function becomes 0.
            return calculatorSettings.AlwaysRoundupSellRates
                ? RoundupFunction.Function(rate, roundToDecimalPlace).GetValueOrDefault()
                : RoundFunction.Function(rate, roundToDecimalPlace).GetValueOrDefault();
        }

        /// <summary>
        /// Prices matrix items that have no visible schedule items, using the rates and schedule
        /// items recorded for the allocated items of the same matrix.
        /// </summary>
        private IEnumerable<MatrixItemSpreadResult> ApplyAverageSellRateMarkupForUnallocatedMatrixItem(
            IEnumerable<MatrixItem> unassignedMatrixItem,
            SpreadCalculatorSettings calculatorSettings,
            Dictionary<string, IMatrixItemCalculationResult> matrixResultsByMatrixItemName,
            Dictionary<MatrixItemSpreadResult, DirectCostScheduleItemWithResults[]> assignedMatrixItem)
        {
            // Without at least one allocated and one unallocated item there is nothing to average
            // from or apply to, so no results are added.
            if (!assignedMatrixItem.Any() || !unassignedMatrixItem.Any())
            {
                return Enumerable.Empty<MatrixItemSpreadResult>();
            }

            /* Apply Markup Sell Rate Logic if the item schedule items
             * are only Rate Items.
             */
            bool isAllocatedToOnlyRateOnly = assignedMatrixItem.All(
                i => i.Value.All(j => ScheduleItemIsRateOnlyOrEquivalent(j.Item, matrixResultsByMatrixItemName[i.Key.MatrixItemName])));

            // The rate-only average is taken when every recorded schedule item is RateOnly, or
            // Contributing under a matrix item with no calculated rate. Entries with empty item
            // arrays do not block this path.
            return isAllocatedToOnlyRateOnly
                ? ApplySellRateForRateOnlyScenario(unassignedMatrixItem, calculatorSettings, matrixResultsByMatrixItemName, assignedMatrixItem)
                : ApplyWeightedSellRate(unassignedMatrixItem, calculatorSettings, matrixResultsByMatrixItemName, assignedMatrixItem);
        }

        /// <summary>
        /// Averages each recorded schedule item's own sell-rate-to-estimated-rate ratio and applies
        /// it to each unallocated item's calculated rate.
        /// </summary>
        private IEnumerable<MatrixItemSpreadResult> ApplySellRateForRateOnlyScenario(
            IEnumerable<MatrixItem> unassignedMatrixItem,
            SpreadCalculatorSettings calculatorSettings,
            Dictionary<string, IMatrixItemCalculationResult> matrixResultsByMatrixItemName,
            Dictionary<MatrixItemSpreadResult, DirectCostScheduleItemWithResults[]> assignedMatrixItems)
        {
            decimal weightedSellRateTotal = assignedMatrixItems.Sum(
                matrixItem => matrixItem.Value.Sum(
                    costScheduleItem => GetPercentMarkup(costScheduleItem))) ?? 0;

            // Counts every recorded schedule item, including those whose markup came back null for
            // a zero estimated rate.
            int markupItemCount = assignedMatrixItems.Sum(matrixItem => matrixItem.Value.Count());

            // For example, markups 1.2 and 1.3 over 2 items give 1.25. An item with a calculated
            // rate of 40 then gets 50 before rounding.
            var weightedPercentageMarkup = (markupItemCount == 0)
                ? decimal.Zero
                : weightedSellRateTotal / markupItemCount;

            return unassignedMatrixItem
                .Select(matrixItem =>
                {
                    // A missing calculated rate is treated as 0, giving a sell rate of 0.
                    decimal quantity = matrixResultsByMatrixItemName[matrixItem.MatrixItemName].Quantity;
                    decimal? estimatedRate = matrixResultsByMatrixItemName[matrixItem.MatrixItemName].CalculatedRate;

                    var result = new MatrixItemSpreadResult
                    {
                        MatrixItemName = matrixItem.MatrixItemName,
                        SellRate = ApplyRounding(quantity, weightedPercentageMarkup * estimatedRate.GetValueOrDefault(), calculatorSettings)
                    };
                    return result;
                })
                .ToArray();
        }

        /// <summary>
        /// Applies a quantity-weighted average of the allocated matrix items'
        /// sell-rate-to-calculated-rate ratios to each unallocated item's calculated rate.
        /// </summary>
        private IEnumerable<MatrixItemSpreadResult> ApplyWeightedSellRate(
            IEnumerable<MatrixItem> unassignedMatrixItems,
            SpreadCalculatorSettings calculatorSettings,
            Dictionary<string, IMatrixItemCalculationResult> matrixResultsByMatrixItemName,
            Dictionary<MatrixItemSpreadResult, DirectCostScheduleItemWithResults[]> assignedMatrixItems)
        {
            // Only allocated items with at least one RateOnly schedule item and a calculated rate
            // that is not 0 take part. A null calculated rate still passes this test, but its
            // ratio then comes out null and Sum ignores it.
            var matrixItemForSellRateAppliedSellTotalsThatContainOneOrMoreRateItems = assignedMatrixItems
                .Where(i => i.Value.Any(k => k.Item.ItemType == CostScheduleItemType.RateOnly) && matrixResultsByMatrixItemName[i.Key.MatrixItemName].CalculatedRate != default(decimal))
                .ToArray();

            //Calculate Weighted Sell Rate for unallocated matrix items, using sum of sell totals/sum of rates
            decimal? weightedSellTotalForMatrixItemsContainingOneOrMoreRateItems = matrixItemForSellRateAppliedSellTotalsThatContainOneOrMoreRateItems
                .Sum(i => (i.Key.SellRate / matrixResultsByMatrixItemName[i.Key.MatrixItemName].CalculatedRate) * i.Value.Sum(j => j.ItemResult.Quantity));

            // For example, ratio 1.1 with schedule quantity 10 and ratio 1.3 with quantity 30 give
            // (11 + 39) / 40 = 1.25.
            decimal? weightedRateTotalForItems = matrixItemForSellRateAppliedSellTotalsThatContainOneOrMoreRateItems.Sum(i => i.Value.Sum(j => j.ItemResult.Quantity));

            // A zero weight, which includes the case where no allocated item qualified, leaves the
            // unallocated items without any result.
            if (weightedRateTotalForItems == 0)
            {
                return Enumerable.Empty<MatrixItemSpreadResult>();
            }

            var weightedPercentageMarkup = weightedSellTotalForMatrixItemsContainingOneOrMoreRateItems / weightedRateTotalForItems;

            return unassignedMatrixItems
                .Select(matrixItem =>
                {
                    decimal quantity = matrixResultsByMatrixItemName[matrixItem.MatrixItemName].Quantity;
                    decimal? estimatedRate = matrixResultsByMatrixItemName[matrixItem.MatrixItemName].CalculatedRate;

                    var result = new MatrixItemSpreadResult
                    {
                        MatrixItemName = matrixItem.MatrixItemName,
                        SellRate = ApplyRounding(quantity, weightedPercentageMarkup.Value * estimatedRate.GetValueOrDefault(), calculatorSettings)
                    };
                    return result;
                })
                .ToArray();
        }

        /// <summary>
        /// Gives the schedule item's sell rate as a multiple of its estimated rate, or null when
        /// the estimated rate is 0.
        /// </summary>
        private decimal? GetPercentMarkup(DirectCostScheduleItemWithResults item)
        {
            //If EstimatedRate is 0, do not calculate markup
            if (item.ItemResult.EstimatedRate == default(decimal))
            {
                return null;
            }

            return item.SpreadResult.SellRate / item.ItemResult.EstimatedRate;
        }

        /// <summary>
        /// Contributing items count as rate-only only when their matrix item has no calculated
        /// rate.
        /// </summary>
        private bool ScheduleItemIsRateOnlyOrEquivalent(IDirectCostScheduleItem costScheduleItem, IMatrixItemCalculationResult matrixItemResult)
        {
            return costScheduleItem.ItemType == CostScheduleItemType.RateOnly ||
                   (costScheduleItem.ItemType == CostScheduleItemType.Contributing && !matrixItemResult.CalculatedRate.HasValue);
        }

        /// <summary>
        /// Bundles a schedule item with its calculation and spread results. It is built only when
        /// both results exist, so later steps can read them without a lookup.
        /// </summary>
        private class DirectCostScheduleItemWithResults
        {
            public System.Guid Id { get; set; }
            public IDirectCostScheduleItem Item { get; set; }
            public IDirectCostScheduleItemCalculationResult ItemResult { get; set; }
            public IDirectCostScheduleItemSpreadResult SpreadResult { get; set; }
        }
    }
}
