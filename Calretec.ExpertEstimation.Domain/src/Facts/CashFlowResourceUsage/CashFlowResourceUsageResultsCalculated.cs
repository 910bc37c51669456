/*
 * Fact carrying the daily resource usage results calculated for one cash-flow scenario of a
 * project, plus the type of scheduled calculation that produced them.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowResourceUsage
{
    public class CashFlowResourceUsageResultsCalculated:ProjectRelatedFact
    {
        public CashFlowResourceUsageResultsCalculated(Guid projectId,
            ICashFlowResourceUsageDailyResult[] dailyResults, Guid cashFlowScenarioId, ScheduledCalculationType sourceCalculationType) : base(projectId)
        {
            DailyResults = dailyResults;
            CashFlowScenarioId = cashFlowScenarioId;
            // SourceCalculationType lets handlers tell which scheduled calculation, such as Spread
            // or ServerPolicies, led to these results. All three properties can be reassigned
            // after construction.
            SourceCalculationType = sourceCalculationType;
        }

        public ICashFlowResourceUsageDailyResult[] DailyResults { get; set; }
        public Guid CashFlowScenarioId { get; set; }
        public ScheduledCalculationType SourceCalculationType { get; set; }
    }
}
