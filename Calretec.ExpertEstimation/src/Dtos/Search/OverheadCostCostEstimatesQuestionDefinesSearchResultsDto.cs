/*
 * Collects overhead question-define hits as a list under tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class OverheadCostCostEstimatesQuestionDefinesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<OverheadCostCostEstimatesQuestionDefinesSearchResultDto> Results { get; set; } = new
        List<OverheadCostCostEstimatesQuestionDefinesSearchResultDto>();
    }
}
