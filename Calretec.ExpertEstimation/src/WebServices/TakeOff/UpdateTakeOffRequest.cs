using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOff
{
    /// <summary>
    /// Replaces the lines of the take-off of a take-off set, with the prorata quantity updates that go
    /// with them.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateTakeOffRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffSetId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public UpdateTakeOffDto UpdatedTakeOff { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public List<UpdateQuantityRequestDto> ProrataRequests { get; set; } = new List<UpdateQuantityRequestDto>();
    }
}
