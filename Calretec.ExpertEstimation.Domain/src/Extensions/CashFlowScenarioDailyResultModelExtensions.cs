/*
 * Fetches the per-activity resource usage or escalation entry of a daily result, creating and
 * storing an empty one keyed by the activity id when it is missing.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class CashFlowScenarioDailyResultModelExtensions
    {
        /// <summary>
        /// The factory ignores its key argument and uses activityId instead, which is the same
        /// value.
        /// </summary>
        public static ICashFlowScenarioResourceUsagePerActivity GetResourceUsageForActivityId(this ICashFlowScenarioDailyResult dailyResult, Guid activityId) =>
            dailyResult.ResourceUsagePerActivity.GetOrAdd(activityId, k => new CashFlowScenarioResourceUsagePerActivity(activityId));

        public static ICashFlowScenarioActivityEscalationValue GetEscalationValueForActivityId(this ICashFlowScenarioDailyResult dailyResult, Guid activityId) =>
            dailyResult.EscalationValuePerActivity.GetOrAdd(activityId, k => new CashFlowScenarioActivityEscalationValue(activityId));
    }
}
