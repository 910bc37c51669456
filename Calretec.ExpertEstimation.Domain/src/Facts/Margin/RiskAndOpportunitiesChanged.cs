/*
 * Fact signalling a risk and opportunities change; it adds no members of its own and only passes
 * the project id to its base.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Margin
{
    public class RiskAndOpportunitiesChanged: ProjectRelatedFact
    {
        public RiskAndOpportunitiesChanged(Guid projectId): base(projectId)
        {
        }
    }
}
