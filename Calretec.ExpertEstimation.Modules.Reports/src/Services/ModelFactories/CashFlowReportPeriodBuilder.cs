using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    /// <summary>
    /// Groups daily cash flow results into the report's periods.
    /// </summary>
    public static class CashFlowReportPeriodBuilder
    {
        /// <summary>
        /// One period model per date range, in period number order, each made from the results
        /// whose day falls inside the range (start and finish included). The models are made
        /// here, one after another, so a factory may carry running totals from period to period.
        /// </summary>
        public static IReadOnlyList<TPeriod> Build<TResult, TPeriod>(
            IEnumerable<TResult> results,
            Func<int, DateTime, TResult[], TPeriod> createPeriod,
            IEnumerable<PeriodBuilderDateRange> dateRanges)
            where TResult : IHaveAPeriodEndDate
        {
            var allResults = results.ToArray();

            return dateRanges
                .OrderBy(range => range.PeriodNumber)
                .Select(range => createPeriod(
                    range.PeriodNumber,
                    range.FinishDate,
                    allResults.Where(r => r.PeriodEndDate.Date >= range.StartDate.Date && r.PeriodEndDate.Date <= range.FinishDate.Date).ToArray()))
                .ToList();
        }
    }
}
