/*
 * Records policies removed from a project by id. It implements IFact directly and keeps its own
 * ProjectId instead of using the base class.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies
{
    public class ProjectPoliciesRemoved : IFact
    {
        public ProjectPoliciesRemoved(Guid projectId, Guid[] policyIds)
        {
            ProjectId = projectId;
            RemovedPolicyIds = policyIds;
        }

        public Guid ProjectId { get; set; }
        public Guid[] RemovedPolicyIds { get; set; }
    }
}
