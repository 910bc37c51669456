/*
 * Announces a policy newly created in one project, carrying the full ProjectPolicyDto together
 * with the project id.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectPolicies
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectPolicyCreatedMessage : ProjectScopedMessage
    {
        public ProjectPolicyCreatedMessage() : base(Guid.Empty)
        {
        }

        public ProjectPolicyCreatedMessage(Guid projectId, ProjectPolicyDto policy) : base(projectId)
        {
            Policy = policy;
        }

        [DataMember]
        [ProtoMember(1)]
        public ProjectPolicyDto Policy { get; private set; }
    }
}
