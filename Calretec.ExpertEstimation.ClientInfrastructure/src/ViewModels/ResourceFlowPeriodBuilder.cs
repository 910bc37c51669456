/*
 * Lazily groups daily resource flow results into periods. For each date range, the results whose
 * PeriodEndDate lies inside it go to a caller-supplied factory, along with the period number, the
 * finish date and a working-day count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public static class ResourceFlowPeriodBuilder
    {
        public static IEnumerable<TViewModel> Build<TResult, TViewModel>(IEnumerable<TResult> dailyResults,
                                                                         Func<int, DateTime, TResult[],
                                                                             int, TViewModel> viewModelFactory,
                                                                         IEnumerable<PeriodBuilderDateRange>
                                                                             dateRanges,
                                                                         CalendarDto calendarDto)
            where TResult : ResourceFlowResultDto
        {
            // No daily results means nothing is yielded, whatever ranges were given.
            if (dailyResults.None())
            {
                yield break;
            }

            foreach (var range in dateRanges)
            {
                // Both bounds are inclusive, so a result dated on a boundary shared by adjacent
                // ranges appears in both periods.
                var periodData = dailyResults
                    .Where(d => d.PeriodEndDate >= range.StartDate && d.PeriodEndDate <= range.FinishDate)
                    .ToArray();

                // The last argument counts results whose end date is not a calendar non-work day.
                // For example, five results with two on non-work days give 3.
                yield return viewModelFactory(range.PeriodNumber,
                                              range.FinishDate,
                                              periodData,
                                              periodData
                                                  .Select(i => i.PeriodEndDate)
                                                  .Count(i => !i.IsNonWorkDay(calendarDto)));
            }
        }
    }
}
