/*
 * Builds per-day progress values for exported cost schedule items from the daily cash flow
 * resource usage results. Each daily result is walked by period end date, then activity, then
 * schedule item, and each item's usage is priced by a ResourceUsageCalculator into one total per
 * item per date. Those rows are then grouped by schedule item, and totals that share a date are
 * added together. Each group becomes the ItemProgress array of the matching direct or overhead
 * export item, with every value also given as a fraction of the item's estimated total. Items with
 * no export model in either list are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class CashFlowItemValuePerDayMapper : ICashFlowItemValuePerDayMapper
    {
        public void Map(ExpertProjectExportContext context)
        {
            // With no daily results, no export item's ItemProgress is touched.
            if (!context.CashFlowResourceUsageDailyResults.Any())
            {
                return;
            }

            // Only resource results that implement IBaseResourceCalculationResult reach the
            // calculator; any other kind of result is dropped here.
            var resourceUsageCalculator = new ResourceUsageCalculator(
                context.ResourceResultsById.Values
                    .Where(i => i is IBaseResourceCalculationResult)
                    .Cast<IBaseResourceCalculationResult>()
                    .ToArray());

            // Calculate the value per date for each schedule item.
            var valuesPerDatePerScheduleItem = new List<Tuple<Guid, DateTime, decimal>>();

            foreach (var resultsByDateTime in context.CashFlowResourceUsageDailyResults)
            {
                var date = resultsByDateTime.PeriodEndDate;

                foreach (var activityResults in resultsByDateTime.ActivityResultsByActivityId.Values)
                {
                    foreach (var costScheduleItemResult in activityResults.ItemResultsByItemId.Values)
                    {
                        // Sum all resource usages.
                        var baseResourceTypeTotals = resourceUsageCalculator.GetBaseResourceTypeDirectTotals(costScheduleItemResult.ResourceUsage);

                        // Sum skips null type totals, so an item whose totals are all null records
                        // 0 for this date rather than being left out.
                        var totalThisDate = baseResourceTypeTotals.Values.Sum().GetValueOrDefault();

                        valuesPerDatePerScheduleItem.Add(
                            new Tuple<Guid, DateTime, decimal>(
                                costScheduleItemResult.ScheduleItemId,
                                date,
                                totalThisDate));
                    }
                }
            }

            // Add the data to the export model.
            var pairDictionary = valuesPerDatePerScheduleItem.Select(i => i.Item1).Distinct().ToArray().ToDictionaryWithCapacity(
                i => i,
                i =>
                {
                    var valuesPerDate = new Dictionary<DateTime, decimal>();

                    // The same item can appear under several activities on one date, and its rows
                    // are added together: 100 under one activity and 50 under another on the same
                    // date give 150.
                    foreach (var value in valuesPerDatePerScheduleItem.Where(j => j.Item1 == i).ToArray())
                    {
                        if (valuesPerDate.ContainsKey(value.Item2))
                        {
                            valuesPerDate[value.Item2] += value.Item3;
                        }
                        else
                        {
                            valuesPerDate[value.Item2] = value.Item3;
                        }
                    }

                    return valuesPerDate;
                });

            var directCostItemsById = context.ExportModel.DirectCostItems.ToDictionaryWithCapacity(i => i.Id, i => i);
            var overheadCostItemsById = context.ExportModel.OverheadCostItems.ToDictionaryWithCapacity(i => i.Id, i => i);

            foreach (var pairs in pairDictionary)
            {
                // Some items were filtered out. Ignore them.
                if (!directCostItemsById.ContainsKey(pairs.Key) && !overheadCostItemsById.ContainsKey(pairs.Key))
                {
                    continue;
                }

                CostScheduleItemExportModel exportModel;
                ICostScheduleItemCalculationResult calculationResult;

                // An id found in the direct results takes the direct export item; any other id is
                // looked up as an overhead item.
                if (context.DirectCostScheduleResultsById.ContainsKey(pairs.Key))
                {
                    exportModel = directCostItemsById[pairs.Key];
                    calculationResult = context.DirectCostScheduleResultsById[pairs.Key];
                }
                else
                {
                    exportModel = overheadCostItemsById[pairs.Key];
                    calculationResult = context.OverheadCostScheduleResultsById[pairs.Key];
                }

                // ItemProgress is replaced outright. PercentageOfEstimatedTotal is a fraction, not
                // a value times 100: a day value of 250 against an estimated total of 1000 gives
                // 0.25, and a null or zero estimated total gives 0.
                exportModel.ItemProgress = pairs.Value.Select(i =>
                {
                    // Dates are written with ToShortDateString, so their text follows the current
                    // thread culture.
                    var result = new ItemProgressPerDate
                    {
                        Date = i.Key.ToShortDateString(),
                        Value = i.Value,
                        PercentageOfEstimatedTotal = calculationResult.EstimatedTotal.GetValueOrDefault() != 0 ? i.Value / calculationResult.EstimatedTotal.GetValueOrDefault() : 0
                    };

                    return result;
                }).ToArray();
            }
        }
    }
}
