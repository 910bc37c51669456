/*
 * Shard owner for the daily resource usage results of one cash flow scenario; the setter takes the
 * results together with that scenario id.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate
{
    public interface ICashFlowResourceUsageResults : IShardOwner<ICashFlowResourceUsageDailyResult>
    {
        Guid CashFlowScenarioId { get; }

        void SetCashFlowResourceUsageResults(CashFlowResourceUsageDailyResult[] dailyResults, Guid cashFlowScenarioId);
    }
}
