/*
 * Resolves a monthly progress claim to the last working day of the month that holds the result's
 * period end date, judged by the calendar's working weekdays and non-working days.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers
{
    [ProgressClaimDateResolver(Enums.CashFlowScenarioProgressClaimFrequency.Monthly)]
    public class MonthlyProgressClaimDateResolver : IProgressClaimDateResolver
    {
        public DateTime? ResolveDate(ICashFlowScenario scenario, ICalendar calendar, Entities.CashFlowResultsAggregate.ICashFlowScenarioDailyResult result)
        {
            var year = result.PeriodEndDate.Year;
            var month = result.PeriodEndDate.Month;
            // DaysInMonth accounts for leap years: February 2024 gives 29.
            var daysInTheMonth = DateTime.DaysInMonth(year, month);
            var lastDayOfMonthDate = new DateTime(year, month, daysInTheMonth);
            var nonWorkingDays = calendar.GetNonWorkingDays();
            // Moves back day by day from the month's last day; for example, a Sunday 31st becomes
            // Friday 29th when weekends are off.
            for (; !lastDayOfMonthDate.IsWorkingDay(calendar.WorkingDays, nonWorkingDays); lastDayOfMonthDate = lastDayOfMonthDate.AddDays(-1)) { }
            return lastDayOfMonthDate;
        }

        public DateTime? GetLastProgressClaimDate(ICashFlowScenario scenario)
            => null;
    }
}
