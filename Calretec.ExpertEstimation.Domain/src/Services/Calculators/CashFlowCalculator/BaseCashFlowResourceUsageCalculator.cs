/*
 * Computes cash-flow resource usage per day across a set of activities, with subclasses supplying
 * the per-activity calculation. Calculate forwards to CalculateAsync, which returns the dictionary
 * directly rather than a task. CalculateAsync runs CalculateActivity for each activity in parallel
 * under the context's cancellation token. It then merges the per-activity daily dictionaries into
 * DayResults, keyed by date and then by activity id. GetPeriodDateRange is a cached helper for
 * subclasses that finds the cash-flow period an activity's quantities place a date in.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator
{
    [SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
    public abstract class BaseCashFlowResourceUsageCalculator
    {
        protected readonly IEnumerable<IActivity> Activities;
        protected readonly ICalendar                        Calendar;
        protected readonly ProjectScheduledCalculationContext       ScheduledCalculationContext;
        protected readonly ISet<DateTime>                   NonWorkingDays;
        protected readonly ICashFlowScenario Scenario;


        /// <summary>
        /// Concurrent because CalculateActivity runs for several activities at once and may reach
        /// GetPeriodDateRange from different threads; the key pairs the activity with the requested
        /// period end date.
        /// </summary>
        private readonly ConcurrentDictionary<(IActivity, DateTime), DateRangeModel> _activityDateRangeCache =
            new ConcurrentDictionary<(IActivity, DateTime), DateRangeModel>();

        /// <summary>
        /// Supplied by the caller; a concurrent bag lets parallel activity calculations add
        /// messages without locking.
        /// </summary>
        protected readonly ConcurrentBag<ProjectMessage> ProjectMessages;
        /// <summary>
        /// Null until CalculateAsync runs, then replaced as a whole by MergeDailyResults rather
        /// than filled in place.
        /// </summary>
        protected IDictionary<DateTime, CashFlowResourceUsageDailyResult> DayResults;

        public IDictionary<DateTime, CashFlowResourceUsageDailyResult> Calculate() => CalculateAsync();

        public IDictionary<DateTime, CashFlowResourceUsageDailyResult> CalculateAsync()
        {
            // LINQ Min and Max throw on an empty activity sequence, so at least one activity is
            // required.
            DateTime   min      = Activities.Min(a => a.StartDate);
            DateTime   max      = Activities.Max(a => a.FinishDate);
            TimeSpan   timeSpan = max.Subtract(min);
            // Only a capacity hint: a span of 10.5 days rounds away from zero to 11, while 10.4
            // gives 10; checked makes an impossibly long span throw OverflowException instead of
            // wrapping.
            var daysCount = checked((int)Math.Round(timeSpan.TotalDays, MidpointRounding.AwayFromZero));

            // This presized empty dictionary is what callers get back if cancellation is observed;
            // otherwise the merge replaces it.
            DayResults = new Dictionary<DateTime, CashFlowResourceUsageDailyResult>(daysCount);

            // Yields one date-keyed dictionary per activity, each produced by the subclass on a
            // parallel loop.
            var activitiesResultsPerDay =
                ServerTaskHelpers
                    .ExecuteAsParallelForEachWithResult<IActivity, Dictionary<DateTime, IActivityResourceUsageDailyResult>>(Activities,
                                                                                                                           CalculateActivity,
                                                                                                                           ScheduledCalculationContext
                                                                                                                              .CancellationToken);

            // Checked only after the parallel run finishes, so a cancelled run returns no partial
            // merge.
            if (ScheduledCalculationContext.CancellationToken.IsCancellationRequested)
                return DayResults;

            MergeDailyResults(activitiesResultsPerDay.ToArray());
            return DayResults;
        }

        /// <summary>
        /// Must return one activity's results keyed by day; it runs concurrently with other
        /// activities, so any shared state it touches has to tolerate parallel access.
        /// </summary>
        protected abstract Dictionary<DateTime, IActivityResourceUsageDailyResult> CalculateActivity(
            IActivity activity);


        /// <summary>
        ///     add children dictionary to day results
        /// </summary>
        /// <param name="resultToMerge">dictionary of activities dayResults keyed by day</param>
        protected void MergeDailyResults(Dictionary<DateTime, IActivityResourceUsageDailyResult>[] resultToMerge)
        {
            // Flattens all activities' entries, groups them by date and maps each result's
            // ActivityId to it. For example, if A reports days 1 and 2 and B reports day 2, day 1
            // holds {A} and day 2 holds {A, B}. Dates group by exact DateTime value, so differing
            // time parts form separate days.
            DayResults =
                resultToMerge
                   .SelectMany(dictionary => dictionary)
                   .GroupBy(result => result.Key)
                   .Select(result =>
                               new KeyValuePair<DateTime, KeyValuePair<Guid, IActivityResourceUsageDailyResult>[]>(result.Key,
                                                                                                                   result
                                                                                                                      .Select(activityResult
                                                                                                                                  => new KeyValuePair<
                                                                                                                                      Guid,
                                                                                                                                      IActivityResourceUsageDailyResult
                                                                                                                                  >(activityResult
                                                                                                                                       .Value
                                                                                                                                       .ActivityId,
                                                                                                                                   activityResult
                                                                                                                                      .Value)).ToArray()))
                   .ToDictionaryWithCapacity(result => result.Key,
                                             result => new CashFlowResourceUsageDailyResult(result.Key,
                                                                                            result
                                                                                               .Value.ToDictionaryWithCapacity(activityResult => activityResult.Key,
                                                                                                                               activityResult => activityResult
                                                                                                                                  .Value)));
        }

        protected BaseCashFlowResourceUsageCalculator(
            
            ProjectScheduledCalculationContext     scheduledCalculationContext,
            ICashFlowScenario              scenario,    
            IEnumerable<IActivity> activities, ICalendar calendar, ConcurrentBag<ProjectMessage> projectMessages)
        {
            
            ScheduledCalculationContext = scheduledCalculationContext;
            Scenario                    = scenario;
            Activities                  = activities;
            Calendar                    = calendar;
            ProjectMessages             = projectMessages;
             // Read from the calendar once here, so later calendar changes are not seen by this
             // instance.
             NonWorkingDays = calendar.GetNonWorkingDays();

        }

        /// <summary>
        /// Concurrent for the same reason as the date range cache, since subclasses may use it from
        /// parallel activity calculations.
        /// </summary>
        protected ConcurrentDictionary<DateTime, bool> WorkingDayCache = new ConcurrentDictionary<DateTime, bool>();

        

        /// <summary>
        /// Takes the latest quantity date on or before periodEndDate as the period start and
        /// advances it by the scenario's period length to get the finish, which is capped at the
        /// activity's FinishDate. With quantity keys on days 1, 31 and 59 and periodEndDate on day
        /// 45, the start is day 31.
        /// </summary>
        protected DateRangeModel GetPeriodDateRange(IActivity activity,
                                                           DateTime periodEndDate)
        {
            // The cache is keyed by activity and periodEndDate, so each activity gets the range
            // built from its own quantity dates and clamped to its own FinishDate.
            if (_activityDateRangeCache.TryGetValue((activity, periodEndDate), out DateRangeModel cachedDateRange))
                return cachedDateRange;

            // Only the key's time part is dropped; periodEndDate keeps its own, and descending
            // order puts the nearest earlier date first.
            DateTime[] orderedDates = activity
                                         .Quantities.Keys.Where(k => k.Date <= periodEndDate)
                                         .OrderByDescending(k => k).ToArray();

            // Reached when the activity has no quantity dated on or before periodEndDate, so such
            // dates cannot be placed in a period.
            if (orderedDates.IsNullOrEmpty()) throw new ExpertEstimationException("Period Start Date not found in Quantities for Items");
            //we have the start date of the calendar fixed period
            DateTime periodStartDate = orderedDates.FirstOrDefault();
            // A null PeriodLength falls back to its type's default value.
            DateTime periodFinishDate =  periodStartDate.AddCashFlowPeriod(Scenario.PeriodLength.GetValueOrDefault(), false);
             
            if(periodFinishDate > activity.FinishDate)   periodFinishDate = activity.FinishDate;
            var dateRange = new DateRangeModel(periodStartDate, periodFinishDate);

            // The indexer overwrites instead of adding, so two threads that both miss the cache
            // recompute the range without throwing.
            _activityDateRangeCache[(activity, periodEndDate)] = dateRange;
            return dateRange;

        }
    }
}
