/*
 * Response wrapping a list of single-attachment responses, each with its own Success flag, plus an
 * overall Success.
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
    public class GetAttachmentsResponse : IResponse
    {
        /// <summary>
        /// Protobuf field 4, while Attachments is field 1. The numbers need not be contiguous, but
        /// they must stay as they are for existing readers.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public bool Success { get; set; }

        [DataMember]
        [ProtoMember(1)]
        public List<GetAttachmentResponse> Attachments { get; set; } = new List<GetAttachmentResponse>();
    }
}
