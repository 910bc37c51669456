/*
 * Splits the span of dates covered by a set of results into numbered periods. A caller-supplied
 * predicate marks interval ends, and intervalCount of those ends close each period. Every day from
 * the earliest to the latest PeriodEndDate is walked in order. The last, unfinished period is
 * stretched forward to where its interval would end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public class PeriodBuilderDateRange
    {
        public PeriodBuilderDateRange(int periodNumber, DateTime startDate, DateTime finishDate)
        {
            PeriodNumber = periodNumber;
            StartDate = startDate;
            FinishDate = finishDate;
        }

        public int PeriodNumber { get; }
        public DateTime StartDate { get; }
        public DateTime FinishDate { get; }
    }

    /// <summary>
    /// Builds date ranges for the period-summing code that matches daily results to periods by
    /// start and finish date.
    /// </summary>
    public static class PeriodBuilder
    {
        public static IEnumerable<PeriodBuilderDateRange> BuildDateRanges<TResult>(
            IEnumerable<TResult> results, Func<DateTime, bool> isEndOfInterval, int intervalCount = 1)
            where TResult : IHaveAPeriodEndDate
        {
            var periods = new List<PeriodBuilderDateRange>();
            // If there are no results, an empty list is returned.
            if (!results.Any()) return periods;

            // Generate list containing all days that we will iterate over to determine nested periods.
            var resultDays = results.Select(i => i.PeriodEndDate).ToHashSet();
            var firstDay = resultDays.Min();
            var lastDay = resultDays.Max();
            // This fills the gaps between result dates, so an interval end that falls on a day
            // with no result is still seen.
            for (var day = firstDay; day < lastDay; day = day.AddDays(1))
            {
                resultDays.Add(day);
            }

            if (resultDays.None()) return periods;

            var count = 1;
            var intervalsFoundSoFar = 0;
            // Determine each period and assign Positions
            var days = resultDays.OrderBy(i => i).ToArray();
            var startDate = days.First();
            foreach (var day in days)
            {
                // For example, with Sunday as the end and intervalCount 1, days Wednesday to the
                // following Tuesday give period 1 as Wednesday–Sunday.
                if (isEndOfInterval(day))
                {
                    intervalsFoundSoFar++;
                    if (intervalsFoundSoFar == intervalCount)
                    {
                        periods.Add(new PeriodBuilderDateRange(count, startDate, day));
                        // The next period starts the day after the end that closed this one.
                        startDate = day.AddDays(1);
                        intervalsFoundSoFar = 0;

                        count++;
                    }
                }
            }

            // Continuing the example, Monday–Tuesday are left open. The search walks forward to
            // the next Sunday, so period 2 runs from Monday to that Sunday.
            var lastDayInPeriod = CalculateLastDayInPeriod(resultDays, isEndOfInterval, intervalCount, intervalsFoundSoFar);

            // Period left open
            if (resultDays.Where(d => d >= startDate && d <= lastDayInPeriod).ToArray().Any())
            {
                // This adds the open period only if it holds a result day. If the last day closed
                // a period, startDate lies past every result day and nothing is added.
                periods.Add(new PeriodBuilderDateRange(count, startDate, lastDayInPeriod));
            }
            return periods
                .OrderBy(range => range.PeriodNumber)
                .ToList();
        }

        /// <summary> Searches for the last day in the current period. </summary>
        /// <returns> Last day of the current period. </returns>
        private static DateTime CalculateLastDayInPeriod(
            IEnumerable<DateTime> days, Func<DateTime, bool> isEndOfInterval, int intervalCount, int intervalsFoundSoFar)
        {
            // The search starts at the latest result day and needs intervalCount minus the ends
            // already found.
            var lastDayInPeriod = days.Max(d => d);
            while (intervalsFoundSoFar < intervalCount)
            {
                lastDayInPeriod = lastDayInPeriod.AddDays(1);

                if (isEndOfInterval(lastDayInPeriod))
                {
                    intervalsFoundSoFar++;
                }
            }
            return lastDayInPeriod;
        }
    }
}
