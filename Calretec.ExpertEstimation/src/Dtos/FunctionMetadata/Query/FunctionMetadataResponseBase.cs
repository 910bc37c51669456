/*
 * A response that carries a list of function token metadata plus error and info messages. The
 * Get...Functions responses in this folder declare the same members themselves and derive from
 * ResponseBase directly.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class FunctionMetadataResponseBase : ResponseBase
    {
        [DataMember, ProtoMember(1)]
        public List<FunctionTokenMetadataDto> FunctionMetadata { get; set; } = new List<FunctionTokenMetadataDto>();

        /// <summary>
        /// These overrides re-declare the ResponseBase lists so that this contract gives them tags
        /// 1000 and 1001, far from payload tag 1.
        /// </summary>
        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
