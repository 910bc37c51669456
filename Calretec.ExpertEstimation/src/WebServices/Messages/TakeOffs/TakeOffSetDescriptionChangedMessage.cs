/*
 * Carries a take-off set's id and new description for a project. Both are set through public
 * properties after the constructor forwards the project id.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetDescriptionChangedMessage : ProjectScopedMessage
    {
        public TakeOffSetDescriptionChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetDescriptionChangedMessage(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Stays Guid.Empty until assigned, and Description stays null until assigned.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffSetId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Description { get; set; }
    }
}
