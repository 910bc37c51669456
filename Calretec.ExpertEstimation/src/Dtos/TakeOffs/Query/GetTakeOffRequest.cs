using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs.Query
{
    /// <summary>
    /// Request naming one take-off set by its id, sent as protobuf field 1.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GetTakeOffRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffSetId { get; set; }
    }
}
