/*
 * Resolves a progress claim from the scenario's own list of claim dates: the earliest listed date
 * on or after the period end date. It also reports the latest listed date as the final claim.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers
{
    [ProgressClaimDateResolver(Enums.CashFlowScenarioProgressClaimFrequency.Custom)]
    public class CustomProgressClaimDateResolver : IProgressClaimDateResolver
    {
        public DateTime? ResolveDate(ICashFlowScenario scenario, ICalendar calendar, Entities.CashFlowResultsAggregate.ICashFlowScenarioDailyResult result)
        {
            // The dates are sorted so that a forward scan finds the earliest date that qualifies.
            var dates = (from pcd in scenario.ScenarioOptions.ProgressClaimDates select pcd.Date).OrderBy(d => d).ToArray();
            var actualDateIndex = 0;
            // The scan stops at the first date not before the period end. With dates {31 Mar, 30
            // Jun}, a period ending 30 June gives 30 June, and one ending 1 July runs past the end
            // and yields null.
            for (; actualDateIndex < dates.Length && dates[actualDateIndex] < result.PeriodEndDate.Date; ++actualDateIndex) { }
            return actualDateIndex < dates.Length ? (DateTime?)dates[actualDateIndex] : null;
        }

        public DateTime? GetLastProgressClaimDate(ICashFlowScenario scenario)
        {
            // The guard keeps Max from running on an empty list.
            if (!scenario.ScenarioOptions.ProgressClaimDates.Any())
                return null;
            return scenario.ScenarioOptions.ProgressClaimDates.Max(i => i.Date);
        }
    }
}
