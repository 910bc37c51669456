/*
 * Builds a per-day, per-activity cost table from the context's daily results and appends it to
 * context.Results. First it creates one empty row for every activity on every day, from the
 * earliest daily result's period end date through the last day of the month holding the latest
 * one. Then it flattens the daily results into single resource usages, keeping only those whose
 * resource id has an entry in ResourceResultsById, and groups them by activity. Each usage adds
 * its cost and scaled unit quantities to the row for its activity and date.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using Calretec.ExpertEstimation.Extensions;
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CostFlow;

using Calretec.ExpertEstimation.Dtos.Analysis.CostFlow;
using Extensions;

public class CostFlowCalculator : ICostFlowCalculator
{
    public void Calculate(ICostFlowCalculatorContext context)
    {
        var results = new List<CostFlowDailyResultCalculationModel>();

        // DailyResults must not be empty, because Min and Max on an empty DateTime sequence throw
        // InvalidOperationException.
        DateTime firstDate = context.DailyResults.Min(a => a.PeriodEndDate);
        DateTime lastDate = context.DailyResults.Max(a => a.PeriodEndDate);
        // This extends the table to the month's end, so a latest date in a 30-day month yields
        // rows through day 30.
        var endOfCalendarDate = new DateTime(lastDate.Year, lastDate.Month, DateTime.DaysInMonth(lastDate.Year, lastDate.Month));

        // All activities in the same date share one day number, counted from 1 at firstDate.
        var resultDayNumber = 1;

        for (DateTime date = firstDate; date <= endOfCalendarDate; date = date.AddDays(1))
        {
            results.AddRange
            (
             (from activity in context.Activities
              select new CostFlowDailyResultCalculationModel(activity.Id, activity.Name, resultDayNumber, date, activity.CodeId))
            );

            resultDayNumber++;
        }

        var elementsPerActivityIds = from dailyResult in context.DailyResults
                                     from activityResourceUsage in dailyResult.ResourceUsagePerActivity.Values
                                     from resourceUsage in activityResourceUsage.CostResourceUsage.ResourceQuantities
                                     where context.ResourceResultsById.ContainsKey(resourceUsage.Key)
                                     let resourceResult = context.ResourceResultsById[resourceUsage.Key]
                                     group new
                                     {
                                         dailyResult, activityResourceUsage, resourceUsage, resourceResult
                                     } by activityResourceUsage.ActivityId into elementsPerActivityId
                                     select elementsPerActivityId;

        foreach (var elementsPerActivityId in elementsPerActivityIds)
        {
            // Rows are keyed by date within one activity, so ToDictionary throws if Activities
            // holds two entries with the same Id. If the activity is not in Activities at all, the
            // dictionary is empty and its usages are ignored.
            var resultsOfActivityKeyedByDate = results
                                              .Where(r => r.ActivityId == elementsPerActivityId.Key)
                                              .ToDictionary(r => r.PeriodEndDate);

            foreach (var element in elementsPerActivityId)
            {
                // Usages whose date has no matching row are skipped.
                if (resultsOfActivityKeyedByDate.ContainsKey(element.dailyResult.PeriodEndDate))
                {
                    CostFlowDailyResultCalculationModel calculationResult = resultsOfActivityKeyedByDate[element.dailyResult.PeriodEndDate];
                    // For example, 3 units of a resource at a calculated rate of 12.5 add 37.5.
                    decimal cost = element.resourceUsage.Value * element.resourceResult.CalculatedRate;

                    calculationResult.TotalCost += cost;

                    // The resource's per-unit quantities are scaled by the usage, so 2 kg per unit
                    // used 3 times passes 6 under the kg key.
                    foreach (KeyValuePair<string, decimal> resultUnitQuantity in element.resourceResult.ResourceUsage.UnitQuantities)
                    {
                        calculationResult.AddUnitQuantities(resultUnitQuantity.Key, resultUnitQuantity.Value * element.resourceUsage.Value);
                    }
                }
            }
        }

        // Rows are ordered by date, then by the order of Activities.
        context.Results.AddRange(results.ToArray());
    }
}
