/*
 * Reports a project's protection state and whether read-only access is allowed; it carries the
 * project id in its own field and derives directly from Message.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectProtectionChangeMessage : Message
    {
        public ProjectProtectionChangeMessage() { }

        public ProjectProtectionChangeMessage(Guid projectId,
            bool isProtected,
            bool allowReadOnlyAccess)
        {
            // All three values are stored as passed; the parameterless constructor leaves
            // ProjectId empty and both flags false.
            this.ProjectId = projectId;
            this.IsProtected = isProtected;
            this.AllowReadOnlyAccess = allowReadOnlyAccess;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool IsProtected { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public bool AllowReadOnlyAccess { get; set; }
    }
}
