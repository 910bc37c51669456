/*
 * Carries a take-off set's id and new reference name for one project. Both are set through public
 * properties, since the constructor takes only the project id.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetReferenceNameChangedMessage : ProjectScopedMessage
    {
        public TakeOffSetReferenceNameChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetReferenceNameChangedMessage(Guid projectId) : base(projectId)
        {
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffSetId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string ReferenceName { get; set; }
    }
}
