/*
 * Builds one daily cash-flow result for each calendar day of a scenario. The range runs from the
 * earliest activity start, deferred cost date or deferred income date to the end of the month that
 * holds the latest such date. Results already in the context are reused by date, renumbered and
 * cleared, and days without one get a new result. The whole set is returned keyed by period end
 * date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator
{
    public static class CashFlowDailyResultGenerator
    {
        public static IDictionary<DateTime, CashFlowScenarioDailyResult> CreateCashFlowDayResults(
            ICashFlowScenarioCalculationContext context
        )
        {
            var results = new List<CashFlowScenarioDailyResult>();
            var minimumDate = new List<DateTime>();
            var maximumDate = new List<DateTime>();

            // Activities must not be empty, because Min and Max on an empty DateTime sequence
            // throw. Deferred cost and income dates can only widen the range.
            minimumDate.Add(context.Activities.Min(a => a.StartDate));
            maximumDate.Add(context.Activities.Max(a => a.FinishDate));
            if (context.ScenarioOptions.AdvancedDeferredCosts.Any())
            {
                minimumDate.Add(context.ScenarioOptions.AdvancedDeferredCosts.Min(adc => adc.Date));
                maximumDate.Add(context.ScenarioOptions.AdvancedDeferredCosts.Max(adc => adc.Date));
            }

            if (context.ScenarioOptions.AdvancedDeferredIncome.Any())
            {
                minimumDate.Add(context.ScenarioOptions.AdvancedDeferredIncome.Min(adi => adi.Date));
                maximumDate.Add(context.ScenarioOptions.AdvancedDeferredIncome.Max(adi => adi.Date));
            }

            // The start is truncated to midnight. The end bound below is rebuilt from year, month
            // and day, so it is midnight too, and any time part on the latest date is dropped.
            var minimumActivityStartDate = minimumDate.Min().Date;
            var maximumActivityFinishDate = maximumDate.Max();
            // A latest date on day 14 of a 30-day month extends the range to day 30, so the final
            // month is covered in full.
            var lastDayOfMaximumActivityFinishDateMonth = new DateTime(
                maximumActivityFinishDate.Year,
                maximumActivityFinishDate.Month,
                DateTime.DaysInMonth(maximumActivityFinishDate.Year, maximumActivityFinishDate.Month));

            // Period numbers run consecutively from 1 in day order, whether a result is reused or
            // new.
            var periodNumber = 1;
            for (var date = minimumActivityStartDate; date <= lastDayOfMaximumActivityFinishDateMonth; date = date.AddDays(1))
            {
                CashFlowScenarioDailyResult newResult;
                // The lookup is by calvetro DateTime, so a stored key with a time part is not matched
                // and a new result is created instead.
                if (!context.OriginalDailyResultsByDate.TryGetValue(date, out newResult))
                {
                    newResult = new CashFlowScenarioDailyResult(periodNumber++, date);
                }
                else
                {
                    // A found result stays the same instance but takes the period number of its
                    // position in this range.
                    newResult.PeriodNumber = periodNumber++;
                    newResult.ClearStoredResults();
                }

                results.Add(newResult);
            }
            // Keys come from each result's PeriodEndDate, not from the loop variable.
            return results.ToDictionaryWithCapacity(r => r.PeriodEndDate, r => r);
        }
    }
}
