/*
 * Fact carrying escalation calculation results for a project, split into activity-level and
 * item-level results; both properties are get-only and set once in the constructor.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.Escalation
{
    public class EscalationResultsCalculated : ProjectRelatedFact
    {
        public EscalationActivityResults ActivityResults { get; }

        public EscalationItemResults ItemResults { get; }

        public EscalationResultsCalculated(Guid projectId, EscalationActivityResults activityResults,
            EscalationItemResults itemResults) : base(projectId)
        {
            ActivityResults = activityResults;
            ItemResults = itemResults;
        }
    }
}
