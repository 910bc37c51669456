/*
 * Holds one cash flow scenario's per-day results, which are replaced as a whole array through
 * SetDailyResults.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate
{
    using System;

    public interface ICashFlowScenarioResult
    {
        ICashFlowScenarioDailyResult[] DailyResults { get; }

        Guid CashFlowScenarioId { get; }

        void SetDailyResults(ICashFlowScenarioDailyResult[] dailyResults);
    }
}
