/*
 * Resolves an annual progress claim to the last working day on or before 31 December of the year
 * of the result's period end date, checked against the calendar's working weekdays and non-working
 * days.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers
{
    [ProgressClaimDateResolver(Enums.CashFlowScenarioProgressClaimFrequency.Annually)]
    public class AnnuallyProgressClaimDateResolver : IProgressClaimDateResolver
    {
        public DateTime? ResolveDate(ICashFlowScenario scenario, ICalendar calendar, Entities.CashFlowResultsAggregate.ICashFlowScenarioDailyResult result)
        {
            var year = result.PeriodEndDate.Year;
            var daysInTheMonth = DateTime.DaysInMonth(year, 12);
            var updatedProgression = new DateTime(year, 12, daysInTheMonth);
            var nonWorkingDays = calendar.GetNonWorkingDays();
            // Steps back one day at a time. For example, if 31 December is a Sunday and weekends
            // are non-working, the result is Friday 29 December.
            for (; !updatedProgression.IsWorkingDay(calendar.WorkingDays, nonWorkingDays); updatedProgression = updatedProgression.AddDays(-1)) { }
            return updatedProgression;
        }

        /// <summary>
        /// Gives no final claim date for this frequency.
        /// </summary>
        public DateTime? GetLastProgressClaimDate(ICashFlowScenario scenario)
            => null;
    }
}
