/*
 * Builds a daily cost-flow table for a cash flow scenario. The table has one row per activity per
 * calendar day, running from the earliest activity start to the last day of the month holding the
 * latest finish. Each activity's code allocation resource quantities are spread evenly over its
 * working days. Each share is booked on a date shifted by the cost delay configured for the
 * resource's type. Shifted dates that fall outside the prepared range get extra rows, which are
 * appended to the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public class CalculateCodeBasedCostFlow
    {
        private readonly CashFlowScenario _activeScenario;
        private readonly IActivity[] _activities;
        private readonly ICalendar _calendar;
        /// <summary>
        /// Despite its name, this is a list of code allocation results that is re-keyed by `CodeId`
        /// during calculation.
        /// </summary>
        private readonly List<ICodeAllocationResult> _codeResultsByName;
        private readonly Dictionary<Guid, IResourceCalculationResult> _resourceResultsByName;

        public CalculateCodeBasedCostFlow(CashFlowScenario activeScenario, IActivity[] activities, ICalendar calendar, List<ICodeAllocationResult> codeResultsByName, Dictionary<Guid, IResourceCalculationResult> resourceResultsByName)
        {
            _activeScenario = activeScenario;
            _activities = activities;
            _calendar = calendar;
            _codeResultsByName = codeResultsByName;
            _resourceResultsByName = resourceResultsByName;
        }

        /// <summary>
        /// Recomputes the whole table on each call; nothing is cached between calls.
        /// </summary>
        public IEnumerable<CostFlowDailyResult> Calculate()
        {
            return CalculateDailyResults();
        }

        private IEnumerable<CostFlowDailyResult> CalculateDailyResults()
        {
            // Build a list of CostFlowDailyResult objects (one for each day of each activity).
            var dailyResults = new List<CostFlowDailyResult>();

            // `Min` and `Max` throw on an empty activity array, so at least one activity is
            // required.
            var startDate = _activities.Min(a => a.StartDate);
            var endDate = _activities.Max(a => a.FinishDate);
            // The range is stretched to the end of the finish month. For example, a finish on day
            // 10 of a 30-day month makes day 30 the last prepared date.
            var endDateToClosestCalendarMonth = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));

            var resultDayNumber = 1;
            for (DateTime date = startDate; date <= endDateToClosestCalendarMonth; date = date.AddDays(1))
            {
                dailyResults.AddRange(
                    _activities.Select(activity => new CostFlowDailyResult(activity.Id, activity.Name, resultDayNumber, date)));
                resultDayNumber++;
            }

            // Every activity's `CodeId` must be non-null and present among the code results, or
            // the lookup below throws. Duplicate `CodeId` values throw here.
            var codeResultsById = _codeResultsByName
                .ToDictionary(r => r.CodeId);

            var resourceCostOffsets = CreateResourceCostOffsets(_resourceResultsByName, _activeScenario.ScenarioOptions.ResourceTypeCostDelays);

            foreach (var activity in _activities)
            {
                var codeResult = codeResultsById[activity.CodeId.Value];

                // The per-activity map lets `CalculateActivity` find a row by date and add new
                // rows for delayed dates.
                var resultsByDate = dailyResults
                    .Where(r => r.ActivityId == activity.Id)
                    .ToDictionary(r => r.PeriodEndDate);

                CalculateActivity(activity, resultsByDate, _calendar, codeResult, _resourceResultsByName, resourceCostOffsets);

                // Only rows outside the prepared range are appended here, because rows inside it
                // are already in `dailyResults`. These are the rows created for delayed dates,
                // either after the month end or before the start when a delay is negative.
                dailyResults.AddRange(resultsByDate.Values
                    .Where(r => r.PeriodEndDate < startDate || r.PeriodEndDate > endDateToClosestCalendarMonth)
                    .ToList());
            }

            return dailyResults.ToArray();
        }

        /// <summary>
        /// Maps each resource id to the day delay of its resource type. Resources whose type has no
        /// configured delay get no entry, and `CalculateActivity` then books nothing for them.
        /// </summary>
        private IDictionary<Guid, int> CreateResourceCostOffsets(
            IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults,
            IDictionary<ResourceType, int> resourceTypeCostDelays)
        {
            return calculatedResourceResults
                .Where(r => resourceTypeCostDelays.ContainsKey(r.Value.ResourceType))
                .Select(r => new
                {
                    ResourceId = r.Value.Id,
                    Delay = resourceTypeCostDelays[r.Value.ResourceType]
                })
                .ToDictionary(k => k.ResourceId, v => v.Delay);
        }

        private void CalculateActivity(IActivity activity, Dictionary<DateTime, CostFlowDailyResult> resultsByDate, ICalendar calendar, ICodeAllocationResult codeResult, Dictionary<Guid, IResourceCalculationResult> resourceResults, IDictionary<Guid, int> resourceCostOffsets)
        {
            var activityStartDate = activity.StartDate;
            var activityEndDate = activity.FinishDate;
            var activityDuration = activity.GetDuration(calendar);

            var nonWorkingDays = calendar.GetNonWorkingDays();
            // The finish date is exclusive, and days outside the prepared map are skipped.
            for (DateTime date = activityStartDate; date < activityEndDate; date = date.AddDays(1))
            {
                if (!resultsByDate.ContainsKey(date)) continue;

                var dailyResult = resultsByDate[date];
                // Skip non-workable days
                if (!date.IsWorkingDay(calendar.WorkingDays, nonWorkingDays)) continue;

                foreach (var resourceQuantities in codeResult.ResourceUsage.ResourceQuantities)
                {
                    if (!resourceResults.ContainsKey(resourceQuantities.Key)) continue;
                    if (!resourceCostOffsets.ContainsKey(resourceQuantities.Key)) continue;

                    var actualResourceCostDate = dailyResult.PeriodEndDate.AddDays(resourceCostOffsets[resourceQuantities.Key]);

                    CostFlowDailyResult actualResult;
                    resultsByDate.TryGetValue(actualResourceCostDate, out actualResult);

                    // A delayed date past the prepared range gets a new row with day number 1. It
                    // goes into this map and is later added to the returned list.
                    if (actualResult == null)
                    {
                        actualResult = new CostFlowDailyResult(activity.Id, activity.Name, 1, actualResourceCostDate);
                        resultsByDate.Add(actualResourceCostDate, actualResult);
                    }

                    // Each working day receives quantity divided by the calendar duration. For
                    // example, 100 units over a 5-day duration with a 2-day delay add 20 units to
                    // the row two days after each working day.
                    var spreadQuantity = resourceQuantities.Value/activityDuration;

                    actualResult.ResourceUsage.AddQuantity(resourceResults[resourceQuantities.Key], spreadQuantity);
                }
            }
        }
    }
}
