/*
 * Fact for a completed bulk activity update, carrying the project id and a settable cash-flow
 * scenario id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
    public class ActivityBulkUpdateCompleted : ProjectRelatedFact
    {
        public ActivityBulkUpdateCompleted(Guid projectId, Guid scenarioId) : base(projectId)
        {
            CashFlowScenarioId = scenarioId;
        }

        public Guid CashFlowScenarioId { get; set; }
    }
}
