/*
 * Returns the function token metadata for overhead cost schedules, together with error and info
 * messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class GetOverheadCostScheduleFunctionsResponse : ResponseBase
    {
        [DataMember, ProtoMember(1)]
        public List<FunctionTokenMetadataDto> FunctionMetadata { get; set; } = new List<FunctionTokenMetadataDto>();

        /// <summary>
        /// The message lists keep tags 1000 and 1001, as in every response here, so handling of
        /// errors and info stays uniform across all response types.
        /// </summary>
        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
