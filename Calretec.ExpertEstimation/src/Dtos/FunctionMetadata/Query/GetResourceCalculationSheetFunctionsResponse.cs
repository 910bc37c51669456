/*
 * Returns resource calculation sheet function metadata as FunctionTokenMetadataDto entries, with
 * error and info message lists at fields 1000 and 1001.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class GetResourceCalculationSheetFunctionsResponse : ResponseBase
    {
        /// <summary>
        /// Its layout matches the metric calculation sheet response field for field; a response
        /// built in code starts with an empty list.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<FunctionTokenMetadataDto> FunctionMetadata { get; set; } = new List<FunctionTokenMetadataDto>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
