/*
 * Request carrying a list of attachment ids. The list starts empty, so code reading it after
 * protobuf-net deserialisation gets an empty list, not null, when no ids were sent.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class GetAttachmentsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> AttachmentIds { get; set; } = new List<Guid>();
    }
}
