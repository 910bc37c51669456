/*
 * Response listing attachment DTOs with a Success flag. The wire tags fix the protobuf layout, not
 * the declaration order: Attachments is field 1 and Success is field 2, and renumbering either
 * breaks existing readers.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class GetAllAttachmentsResponse : IResponse
    {
        [DataMember]
        [ProtoMember(2)]
        public bool Success { get; set; }

        [DataMember]
        [ProtoMember(1)]
        public List<ProjectAttachmentDto> Attachments { get; set; } = new List<ProjectAttachmentDto>();
    }
}
