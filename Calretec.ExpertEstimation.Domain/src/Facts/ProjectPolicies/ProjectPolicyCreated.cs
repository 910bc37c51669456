/*
 * Records a policy created in a project from a policy definition id. It implements IFact directly
 * and keeps its own ProjectId.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies
{
    public class ProjectPolicyCreated : IFact
    {
        public ProjectPolicyCreated(Guid projectId, Guid policyDefinitionId)
        {
            ProjectId = projectId;
            PolicyDefinitionId = policyDefinitionId;
        }

        public Guid ProjectId { get; set; }
        public Guid PolicyDefinitionId { get; set; }
    }
}
