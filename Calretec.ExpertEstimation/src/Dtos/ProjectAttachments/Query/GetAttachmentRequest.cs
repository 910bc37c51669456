/*
 * Request naming one attachment by its Guid, which is the only field it carries.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class GetAttachmentRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid AttachmentId { get; set; }
    }
}
