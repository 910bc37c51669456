/*
 * Shard owner of daily cash flow scenario results, exposed read-only and set from an array of
 * concrete daily results.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate
{
    public interface ICashFlowResults : IShardOwner<ICashFlowScenarioDailyResult>
    {
        IReadOnlyCollection<ICashFlowScenarioDailyResult> DailyResults { get; }

        void SetDailyResults(CashFlowScenarioDailyResult[] dailyResults);
    }
}
