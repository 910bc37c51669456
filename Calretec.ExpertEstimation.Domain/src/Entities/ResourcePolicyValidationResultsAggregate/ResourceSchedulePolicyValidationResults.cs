/*
 * Aggregate holding the policy validation results for a project's resource schedule, tied to the
 * project through the base class's id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceSchedulePolicyValidationResultsSurrogate))]
    public class ResourceSchedulePolicyValidationResults : Aggregate, IResourceScheduleValidationResults
    {
        public ResourceSchedulePolicyValidationResults()
        {
            // Each constructor starts with its own list, so ResourceValidationResults is non-null
            // after construction.
            ResourceValidationResults = new List<IResourcePolicyValidationResult>();    
        }

        public ResourceSchedulePolicyValidationResults(Guid projectId)
            : base(projectId)
        {
            ResourceValidationResults = new List<IResourcePolicyValidationResult>();
        }

        [JsonConstructor]
        public ResourceSchedulePolicyValidationResults(Guid projectId, List<IResourcePolicyValidationResult> resourceValidationResults)
            :base(projectId)
        {
            // Copies the entries into a new list, so later changes to the caller's list do not
            // reach this aggregate. A null argument leaves the list empty.
            ResourceValidationResults = new List<IResourcePolicyValidationResult>();
            if (resourceValidationResults != null)
            {
                ResourceValidationResults.AddRange(resourceValidationResults);
            }
        }

        /// <summary>
        /// The setter is public, so the whole list can be replaced, null included.
        /// </summary>
        public List<IResourcePolicyValidationResult> ResourceValidationResults { get; set; }
    }
}
