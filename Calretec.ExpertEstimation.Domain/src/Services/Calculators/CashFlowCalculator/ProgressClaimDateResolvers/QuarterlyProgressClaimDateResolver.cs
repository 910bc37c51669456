/*
 * Resolves a quarterly progress claim to the first quarter end (31 Mar, 30 Jun, 30 Sep or 31 Dec)
 * on or after the period end date, within the same year. That date is then moved back to the
 * nearest working day by the calendar.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers
{
    [ProgressClaimDateResolver(Enums.CashFlowScenarioProgressClaimFrequency.Quarterly)]
    public class QuarterlyProgressClaimDateResolver : IProgressClaimDateResolver
    {
        public DateTime? ResolveDate(ICashFlowScenario scenario, ICalendar calendar, Entities.CashFlowResultsAggregate.ICashFlowScenarioDailyResult result)
        {
            var year = result.PeriodEndDate.Year;
            var progressionPointsInTheYear = new DateTime[]
            {
            new DateTime(year, 03, 31),
            new DateTime(year, 06, 30),
            new DateTime(year, 09, 30),
            new DateTime(year, 12, 31)
            };
            var index = 0;
            // Always ends within the array, because 31 December of the same year is never earlier
            // than the period end's date. A period ending 1 April stops at index 1, which is 30
            // June.
            for (; progressionPointsInTheYear[index] < result.PeriodEndDate.Date; ++index) { }
            var quarterEndMonthAndDayReferenceDate = progressionPointsInTheYear[index];
            // Same year, month and day as the quarter end that was picked.
            var updatedProgression = new DateTime(year, quarterEndMonthAndDayReferenceDate.Month, quarterEndMonthAndDayReferenceDate.Day);
            var nonWorkingDays = calendar.GetNonWorkingDays();
            // Steps back until the calendar accepts the date.
            for(; !updatedProgression.IsWorkingDay(calendar.WorkingDays, nonWorkingDays); updatedProgression = updatedProgression.AddDays(-1)) { }
            return updatedProgression;
        }

        public DateTime? GetLastProgressClaimDate(ICashFlowScenario scenario)
            => null;
    }
}
