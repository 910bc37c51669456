/*
 * Wraps direct-cost question-define hits in one list at protobuf tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class DirectCostCostEstimatesQuestionDefinesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<DirectCostCostEstimatesQuestionDefinesSearchResultDto> Results { get; set; } = new List
        <DirectCostCostEstimatesQuestionDefinesSearchResultDto>();
    }
}
