/*
 * Reports code sets removed from a project, identified only by their ids in one protobuf list
 * filled after construction.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetsRemovedMessage : ProjectScopedMessage
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> CodeSetIds { get; set; } = new List<Guid>();

        public CodeSetsRemovedMessage() : base(Guid.Empty) { }

        public CodeSetsRemovedMessage(Guid projectId) : base(projectId) { }
    }
}
