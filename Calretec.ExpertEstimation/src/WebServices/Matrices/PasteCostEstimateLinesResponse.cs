/*
 * Response to pasting cost estimate lines, returning a list of
 * MatrixCostEstimateTemplateCostEstimatePasteResponseDto results alongside the inherited error and
 * info message lists.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class PasteCostEstimateLinesResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }

        /// <summary>
        /// Without OverwriteList, protobuf-net appends the entries it reads to this list, and
        /// because the list starts empty, the result holds only what was sent.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<MatrixCostEstimateTemplateCostEstimatePasteResponseDto> PasteResponses { get; set; } = new List<MatrixCostEstimateTemplateCostEstimatePasteResponseDto>();
    }
}
