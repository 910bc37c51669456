/*
 * Response returning a list of DefineTokenMetadataDto entries with the standard error and info
 * message lists.
 */
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetMatrixAttributeFunctionMetadataForTemplateResponse : ResponseBase
    {
        /// <summary>
        /// Starts as an empty list, so a response built in code with no entries exposes an empty
        /// list rather than null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<DefineTokenMetadataDto> DefineTokenMetadata { get; set; } = new List<DefineTokenMetadataDto>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
