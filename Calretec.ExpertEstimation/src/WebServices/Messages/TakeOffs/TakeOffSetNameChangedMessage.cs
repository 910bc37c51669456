/*
 * Carries a take-off set's id and new name for a project. The constructor takes only the project
 * id, so callers set TakeOffSetId and Name afterwards.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetNameChangedMessage : ProjectScopedMessage
    {
        public TakeOffSetNameChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetNameChangedMessage(Guid projectId) : base(projectId)
        {
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffSetId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }
    }
}
