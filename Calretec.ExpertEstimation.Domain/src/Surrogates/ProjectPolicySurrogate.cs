/*
 * Holds a policy definition id and a policy name as a protobuf-net contract and converts them to
 * and from ProjectPolicy, mapping null to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectPolicySurrogate
    {
        [ProtoMember(1)]
        public Guid PolicyDefinitionId { get; }

        [ProtoMember(2)]
        public string PolicyName { get; }
        
        /// <summary>
        /// Leaves both members at their defaults: the default Guid and a null name.
        /// </summary>
        public ProjectPolicySurrogate()
        {
        }

        public ProjectPolicySurrogate(Guid policyDefinitionId, string policyName)
        {
            PolicyDefinitionId = policyDefinitionId;
            PolicyName = policyName;
        }

        public static implicit operator ProjectPolicySurrogate(ProjectPolicy value)
        {
            return value != null ? new ProjectPolicySurrogate(value.PolicyDefinitionId, value.PolicyName) : null;
        }

        /// <summary>
        /// Each conversion builds a new object from the two values, so the entity and the surrogate
        /// are separate instances.
        /// </summary>
        public static implicit operator ProjectPolicy(ProjectPolicySurrogate value)
        {
            return value != null ? new ProjectPolicy(value.PolicyDefinitionId, value.PolicyName) : null;
        }
    }
}
