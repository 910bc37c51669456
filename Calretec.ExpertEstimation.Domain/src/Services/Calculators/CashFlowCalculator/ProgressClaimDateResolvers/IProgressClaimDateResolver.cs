/*
 * Declares a resolver with two nullable date results: one for a daily result under a scenario and
 * calendar, and one for a scenario's last progress claim. Either may return null.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;
using System;


namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers
{
    public interface IProgressClaimDateResolver
    {
        DateTime? ResolveDate(ICashFlowScenario scenario, ICalendar calendar, ICashFlowScenarioDailyResult result);
        DateTime? GetLastProgressClaimDate(ICashFlowScenario scenario);
    }
}
