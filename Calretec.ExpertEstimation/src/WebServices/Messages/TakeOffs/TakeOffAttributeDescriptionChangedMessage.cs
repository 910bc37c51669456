/*
 * Carries the new description of one take-off attribute within a project, identified by the
 * attribute's id.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffAttributeDescriptionChangedMessage : ProjectScopedMessage
    {
        public TakeOffAttributeDescriptionChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// Sets both members through their private setters; neither the id nor the text is checked.
        /// </summary>
        public TakeOffAttributeDescriptionChangedMessage(Guid projectId, Guid takeOffAttributeId, string description) : base(projectId)
        {
            TakeOffAttributeId = takeOffAttributeId;
            Description = description;
        }

        /// <summary>
        /// Tags 1 and 2 are the field numbers protobuf-net writes, so both ends must agree on them
        /// to read each other's messages.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffAttributeId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public string Description { get; private set; }
    }
}
