/*
 * Reply to a direct-cost data relay revert, carrying only error and info messages; the overrides
 * give them protobuf tags 1000 and 1001 and start them as empty lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class RevertDirectCostDataRelayOperationResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();
        
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }
}
