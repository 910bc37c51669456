/*
 * Reports whether a project has overhead allocations, and is marked for both
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadAllocationsUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Passes Guid.Empty as the project id; HasOverheadAllocations stays false until a caller
        /// or serializer sets it.
        /// </summary>
        public OverheadAllocationsUpdatedMessage() : base(Guid.Empty) { }

        public OverheadAllocationsUpdatedMessage(Guid projectId, bool hasOverheadAllocations) : base(projectId)
        {
            this.HasOverheadAllocations = hasOverheadAllocations;
        }

        [DataMember]
        [ProtoMember(1)]
        public bool HasOverheadAllocations { get; set; }
    }
}
