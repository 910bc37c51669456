/*
 * Response carrying one CodeFlowDto together with error and info message lists that override
 * ResponseBase members. The message lists start empty, so callers can add to them without checking
 * for null.
 */
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow
{
    [ProtoContract]
    [DataContract]
    public class GetCodeFlowResponse
        : ResponseBase
    {
        /// <summary>
        /// Tags 1000 and 1001 keep the message lists apart from the payload's tag 1.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1)]
        [DataMember]
        public CodeFlowDto CodeFlowDto { get; set; }
    }
}
