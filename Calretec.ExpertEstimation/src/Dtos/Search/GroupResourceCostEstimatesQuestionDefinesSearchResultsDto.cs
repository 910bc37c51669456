/*
 * Collects group-resource question-define hits in one list under tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class GroupResourceCostEstimatesQuestionDefinesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<GroupResourceCostEstimatesQuestionDefinesSearchResultDto> Results { get; set; } = new
        List<GroupResourceCostEstimatesQuestionDefinesSearchResultDto>();
    }
}
