/*
 * A matrix together with summaries of its cost estimate templates; MatrixDto serializes it as a
 * protobuf subtype under include tag 10001.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    [ProtoContract]
    [DataContract]
    public class MatrixWithCostEstimateTemplatesDto : MatrixDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<MatrixCostEstimateTemplateDto> CostEstimateTemplates { get; set; } = new List<MatrixCostEstimateTemplateDto>();
    }
}
