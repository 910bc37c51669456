/*
 * Resolves a half-yearly progress claim to 30 June or 31 December of the period end's year, moved
 * back to the nearest working day by the calendar.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers
{
    [ProgressClaimDateResolver(Enums.CashFlowScenarioProgressClaimFrequency.Biannually)]
    public class BiannuallyProgressClaimDateResolver : IProgressClaimDateResolver
    {
        public DateTime? ResolveDate(ICashFlowScenario scenario, ICalendar calendar, Entities.CashFlowResultsAggregate.ICashFlowScenarioDailyResult result)
        {
            var year = result.PeriodEndDate.Year;
            var firstProgressionPointInTheYear = new DateTime(year, 06, 30);
            var secondProgressionPointInTheYear = new DateTime(year, 12, 31);
            // The time of day is dropped before comparing. A period ending on 30 June maps to 30
            // June, and one ending on 1 July or 15 August maps to 31 December.
            var updatedProgression = result.PeriodEndDate.Date > firstProgressionPointInTheYear ? secondProgressionPointInTheYear : firstProgressionPointInTheYear;
            var nonWorkingDays = calendar.GetNonWorkingDays();
            // Walks back day by day until the calendar accepts the date; for example, a Saturday
            // 30 June becomes Friday 29 June when weekends are off.
            for(; !updatedProgression.IsWorkingDay(calendar.WorkingDays, nonWorkingDays); updatedProgression = updatedProgression.AddDays(-1)) { }
            return updatedProgression;
        }

        public DateTime? GetLastProgressClaimDate(ICashFlowScenario scenario)
            => null;
    }
}
