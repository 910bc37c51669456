/*
 * Returns the function token metadata for a cost estimate request, together with the error and
 * info message lists that every ResponseBase subtype carries.
 */
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCostEstimateFunctionsResponse : ResponseBase
    {
        [DataMember, ProtoMember(1)]
        public List<FunctionTokenMetadataDto> FunctionMetadata { get; set; } = new List<FunctionTokenMetadataDto>();

        /// <summary>
        /// The initializers give a freshly built response empty lists. DataContractSerializer skips
        /// constructors and initializers, so on that path a list missing from the payload stays
        /// null.
        /// </summary>
        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
