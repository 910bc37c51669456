/*
 * Counterpart of the added-attributes message. It carries the take-off id and the metadata DTOs of
 * the attributes removed from that take-off in a project.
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
    public sealed class TakeOffAttributesRemovedMessage : ProjectScopedMessage
    {
        public TakeOffAttributesRemovedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy. Passing null replaces the empty default
        /// list.
        /// </summary>
        public TakeOffAttributesRemovedMessage(Guid projectId, Guid takeOffId,
            List<TakeOffAttributeMetadataDto> removedAttributes) : base(projectId)
        {
            TakeOffId = takeOffId;
            RemovedAttributes = removedAttributes;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffId { get; private set; }

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<TakeOffAttributeMetadataDto> RemovedAttributes { get; private set; } = new List<TakeOffAttributeMetadataDto>();
    }
}
