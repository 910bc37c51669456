/*
 * Reports attributes added to one take-off in a project. It carries the take-off id and the
 * metadata DTO of each added attribute.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffAttributesAddedMessage : ProjectScopedMessage
    {
        public TakeOffAttributesAddedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// Keeps the caller's list instance rather than a copy, so changes the caller makes to it
        /// afterwards show in the message. Passing null replaces the empty default.
        /// </summary>
        public TakeOffAttributesAddedMessage(Guid projectId, Guid takeOffId,
            List<TakeOffAttributeMetadataDto> addedAttributes) : base(projectId)
        {
            TakeOffId = takeOffId;
            AddedAttributes = addedAttributes;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffId { get; private set; }

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<TakeOffAttributeMetadataDto> AddedAttributes { get; private set; } =
            new List<TakeOffAttributeMetadataDto>();
    }
}
