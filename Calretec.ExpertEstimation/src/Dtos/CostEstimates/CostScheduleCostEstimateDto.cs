/*
 * Extends the base cost estimate with what the estimate represents and its question defines; the
 * base carries it under include tag 1.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [ProtoContract]
    [DataContract]
    public class CostScheduleCostEstimateDto : CostEstimateDto
    {
        [ProtoMember(1)]
        [DataMember]
        public EstimateRepresents EstimateRepresents { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public QuestionDefineListDto QuestionDefines { get; set; }
    }
}
