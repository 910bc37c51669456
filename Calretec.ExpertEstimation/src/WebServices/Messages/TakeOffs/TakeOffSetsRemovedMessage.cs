/*
 * Lists the ids of take-off sets removed from a project. Callers fill TakeOffSetIds after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetsRemovedMessage : ProjectScopedMessage
    {
        // Required for serialization
        public TakeOffSetsRemovedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetsRemovedMessage(Guid projectId) : base(projectId)
        {
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> TakeOffSetIds { get; set; } = new List<Guid>();
    }
}
