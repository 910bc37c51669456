/*
 * Returns metric calculation sheet function metadata as FunctionTokenMetadataDto entries,
 * alongside the shared error and info message lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class GetMetricCalculationSheetFunctionsResponse : ResponseBase
    {
        /// <summary>
        /// Uses the same element type and field numbers as the resource calculation sheet response,
        /// so the two payloads share one wire layout.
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
