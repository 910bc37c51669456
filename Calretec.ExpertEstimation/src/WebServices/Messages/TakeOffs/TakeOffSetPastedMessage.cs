/*
 * Announces a take-off set pasted into a project, carrying the set with its attributes under
 * protobuf tag 1. The caller assigns the set after construction.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetPastedMessage : ProjectScopedMessage
    {
        public TakeOffSetPastedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetPastedMessage(Guid projectId) : base(projectId)
        {
        }

        [DataMember]
        [ProtoMember(1)]
        public TakeOffSetWithAttributesDto TakeOffSet { get; set; }
    }
}
