/*
 * Reports the ParentChildInUse flag for a project's overheads, and is marked for both
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadParentChildUpdateMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Passes Guid.Empty as the project id, giving protobuf-net an empty instance to fill
        /// before it reads fields.
        /// </summary>
        public OverheadParentChildUpdateMessage() : base(Guid.Empty) { }

        public OverheadParentChildUpdateMessage(Guid projectId, bool parentChildInUse) : base(projectId)
        {
            this.ParentChildInUse = parentChildInUse;
        }

        [DataMember]
        [ProtoMember(1)]
        public bool ParentChildInUse { get; set; }
    }
}
