using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Units.Query
{
    /// <summary>
    /// Request naming, by id, the project whose units are wanted; the id is protobuf field 1.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GetUnitsRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }
    }
}
