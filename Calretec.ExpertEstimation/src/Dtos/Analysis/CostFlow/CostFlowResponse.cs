/*
 * Response that pairs one cost-flow result with the error and info message lists that override
 * those declared on ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CostFlow
{
    [ProtoContract]
    [DataContract]
    public class CostFlowResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public CostFlowDto CostFlowResult { get; set; }

        /// <summary>
        /// The message lists use tags 1000 and 1001, well away from the payload's tag 1. Any new
        /// payload member needs a tag that collides with none of these.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
