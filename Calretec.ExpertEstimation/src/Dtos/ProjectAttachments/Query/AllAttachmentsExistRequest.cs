/*
 * Two request types: one carries a single project id, and the other has no members, so only its
 * type tells the receiver what is asked.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class AllAttachmentsExistRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class GetAllAttachmentsRequest : IRequest
    {
    }
}
