/*
 * Reports whether a project is now locked, and is marked for both DataContractSerializer and
 * protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectLockedChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Passes Guid.Empty as the project id; IsLocked starts false until a caller or serializer
        /// sets it.
        /// </summary>
        public ProjectLockedChangedMessage() : base(Guid.Empty) { }

        public ProjectLockedChangedMessage(Guid projectId, bool isLocked) : base(projectId)
        {
            this.IsLocked = isLocked;
        }

        [DataMember]
        [ProtoMember(1)]
        public bool IsLocked { get; set; }
    }
}
