/*
 * Reports the policy validation results produced for a project's resources, passed to subscribers
 * as a sequence.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourcePolicyValidationCompleted : ProjectRelatedFact
    {
        public ResourcePolicyValidationCompleted
        (
            Guid projectId,
            IEnumerable<IResourcePolicyValidationResult> policyValidationResults
        ) : base(projectId)
        {
            PolicyValidationResults = policyValidationResults;
        }

        /// <summary>
        /// Stored as IEnumerable; if the caller passes a lazily evaluated query, every enumeration
        /// evaluates it again.
        /// </summary>
        public IEnumerable<IResourcePolicyValidationResult> PolicyValidationResults { get; private set; }
    }
}
