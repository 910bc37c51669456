/*
 * Tells a project's clients whether any take-off sets remain after the count changed. Only the
 * yes/no flag is sent, not the count itself.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetsCountChangedMessage : ProjectScopedMessage
    {
        public TakeOffSetsCountChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetsCountChangedMessage(Guid projectId, bool hasTakeOffSets) : base(projectId)
        {
            HasTakeOffSets = hasTakeOffSets;
        }

        [DataMember]
        [ProtoMember(1)]
        public bool HasTakeOffSets { get; set; }
    }
}
