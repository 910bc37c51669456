using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Security.NestedCollectionDtos
{
    /// <summary>
    /// This DTO is nested as a <c>Array</c> in a <c>SecurityUserMessage</c> message to send Collection List Data over efficiently.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class UserPrivilegesDto
    {
        /// <summary>
        /// Public parameterless constructor for the serializers.
        /// </summary>
        public UserPrivilegesDto() { }

        public UserPrivilegesDto(Guid nodeId, HashSet<Guid> userPrivileges)
        {
            NodeId = nodeId;
            // The set is stored by reference, so caller changes are visible until serialization.
            UserPrivileges = userPrivileges;
        }

        /// <summary>
        /// Defines a node that could be a <c>Project</c> or <c>SubcontractorComparison</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid NodeId { get; set; }

        /// <summary>
        /// Defines privileges for the specific <c>Node</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public HashSet<Guid> UserPrivileges { get; set; } = new();
    }
}
