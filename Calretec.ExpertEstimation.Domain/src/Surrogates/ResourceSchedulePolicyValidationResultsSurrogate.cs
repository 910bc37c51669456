/*
 * Converts a project's set of per-resource policy validation results, together with its version
 * counter, to and from a protobuf-net contract. Each result goes through
 * ResourcePolicyValidationResultSurrogate. The domain Id is carried as ProjectId.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceSchedulePolicyValidationResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// The order of the results is kept in both directions, because each conversion is a Select
        /// followed by ToList.
        /// </summary>
        [ProtoMember(2)]
        public List<ResourcePolicyValidationResultSurrogate> ResourceValidationResults { get; }

        [ProtoMember(3)]
        public int Version { get; }

        /// <summary>
        /// Starts with an empty list so ResourceValidationResults is not null when the object is
        /// built without arguments.
        /// </summary>
        public ResourceSchedulePolicyValidationResultsSurrogate()
        {
            ResourceValidationResults = new List<ResourcePolicyValidationResultSurrogate>();
        }

        public ResourceSchedulePolicyValidationResultsSurrogate(Guid projectId, List<ResourcePolicyValidationResultSurrogate> resourceValidationResults, int version)
        {
            this.ProjectId = projectId;
            this.ResourceValidationResults = resourceValidationResults;
            this.Version = version;
        }

        public static implicit operator ResourceSchedulePolicyValidationResultsSurrogate(ResourceSchedulePolicyValidationResults value)
        {
            // Each result is cast to the concrete ResourcePolicyValidationResult first, which
            // selects that class's implicit operator. A result of any other
            // IResourcePolicyValidationResult type makes the cast throw.
            return value == null
                ? (ResourceSchedulePolicyValidationResultsSurrogate)null
                : new ResourceSchedulePolicyValidationResultsSurrogate(value.Id, value.ResourceValidationResults.Select((Func<IResourcePolicyValidationResult, ResourcePolicyValidationResultSurrogate>)(i => (ResourcePolicyValidationResultSurrogate)(ResourcePolicyValidationResult)i)).ToList(), value.Version);
        }

        public static implicit operator ResourceSchedulePolicyValidationResults(ResourceSchedulePolicyValidationResultsSurrogate value)
        {
            // The converted results are typed as IResourcePolicyValidationResult, so ToList yields
            // an interface-typed list for the domain constructor. Version is set afterwards
            // through the initializer, since the constructor call takes no version.
            return value == null
                ? (ResourceSchedulePolicyValidationResults)null
                : new ResourceSchedulePolicyValidationResults(value.ProjectId, value.ResourceValidationResults.Select<ResourcePolicyValidationResultSurrogate, IResourcePolicyValidationResult>((Func<ResourcePolicyValidationResultSurrogate, IResourcePolicyValidationResult>)(i => (ResourcePolicyValidationResult)i)).ToList())
                       {
                           Version = value.Version
                       };
        }
    }
}
