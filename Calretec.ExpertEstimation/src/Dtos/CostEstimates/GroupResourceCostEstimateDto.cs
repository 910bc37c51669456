/*
 * Extends the base cost estimate with question defines, carried under include tag 2 of the base.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [ProtoContract]
    [DataContract]
    public class GroupResourceCostEstimateDto : CostEstimateDto
    {
        [ProtoMember(1)]
        [DataMember]
        public QuestionDefineListDto QuestionDefines { get; set; }
    }
}
