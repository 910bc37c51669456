/*
 * Response returning a list of DefineTokenMetadataDto entries, in the same shape as the template
 * variant, alongside the error and info message lists.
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
    public class GetMatrixItemAttributeFunctionMetadataResponse : ResponseBase
    {
        /// <summary>
        /// Empty by default, so callers can iterate it without a null check on a response
        /// constructed in code.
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
