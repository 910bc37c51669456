/*
 * Resolves a weekly progress claim by moving forward from the period end date to the next day that
 * falls on the calendar's latest working weekday. The period end date itself counts if it already
 * falls on that weekday.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers
{
    [ProgressClaimDateResolver(Enums.CashFlowScenarioProgressClaimFrequency.Weekly)]
    public class WeeklyProgressClaimDateResolver : IProgressClaimDateResolver
    {
        public DateTime? ResolveDate(ICashFlowScenario scenario, ICalendar calendar, Entities.CashFlowResultsAggregate.ICashFlowScenarioDailyResult result)
        {
            // Keeps each Weekdays flag set in the calendar and converts it to DayOfWeek by name.
            // Enum.Parse throws if a kept name has no DayOfWeek match.
            var workingDaysOfWeek =
                Enum.GetValues(typeof(Enums.Weekdays))
                    .Cast<Enums.Weekdays>()
                    .Where(wd => (wd & calendar.WorkingDays) == wd)
                    .Select(wd => (DayOfWeek)Enum.Parse(typeof(DayOfWeek), wd.ToString()))
                    .ToArray();
            var updatedProgression = result.PeriodEndDate;
            // DayOfWeek runs from Sunday (0) to Saturday (6), so Monday to Friday gives Friday.
            // Max throws on an empty set of working days.
            var maximumWorkingDayOfWeek = workingDaysOfWeek.Max();
            // Moves forward, keeping the time of day. With Monday to Friday, a Saturday period end
            // advances six days to the next Friday.
            for (; updatedProgression.DayOfWeek != maximumWorkingDayOfWeek; updatedProgression = updatedProgression.AddDays(1)) { }
            return updatedProgression;
        }

        public DateTime? GetLastProgressClaimDate(ICashFlowScenario scenario)
            => null;
    }
}
