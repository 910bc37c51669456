/*
 * Query message that names one project by ProjectId, carried as protobuf field 1 and as a
 * DataContract member.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [DataContract]
    [ProtoContract]
    public class GetEstimatedCostsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }
    }
}
