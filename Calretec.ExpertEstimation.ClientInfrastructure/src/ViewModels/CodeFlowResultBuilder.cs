/*
 * Adds up one chosen decimal from the daily results into each date range and returns the totals
 * keyed by period number. The ranges are processed in parallel, and each one scans the daily
 * results again. Every range gets an entry, and a range with no matching results totals 0.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Interfaces.CodeFlow;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public class CodeFlowResultBuilder
    {
        public static IDictionary<int, decimal> Build<TResult>(
            IEnumerable<TResult> dailyResults, Func<TResult, decimal> getValueForModel, IEnumerable<PeriodBuilderDateRange> dateRanges)
            where TResult : ICodeFlowDailyResultDataModel
        {
            var resultsByPeriodNumber = new ConcurrentDictionary<int, decimal>();
            // The ranges are written concurrently, so a ConcurrentDictionary holds the totals. If
            // two ranges share a period number, only one of their sums is kept.
            Parallel.ForEach(dateRanges, dateRange =>
                             {
                                 resultsByPeriodNumber[dateRange.PeriodNumber] =
                                     GetDailyResultsForRange(dailyResults, dateRange).Sum(getValueForModel);
                             });
            return resultsByPeriodNumber;
        }

        private static IEnumerable<TResult> GetDailyResultsForRange<TResult>(
            IEnumerable<TResult> dailyResults, PeriodBuilderDateRange range)
            where TResult : ICodeFlowDailyResultDataModel
        {
            // This assumes the results are sorted by PeriodEndDate. For a range of days 8–14 it
            // skips results ending before day 8, then takes results until one ends after day 14.
            return dailyResults
                .SkipWhile(i => i.PeriodEndDate < range.StartDate)
                .TakeWhile(i => i.PeriodEndDate <= range.FinishDate);
        }
    }
}
