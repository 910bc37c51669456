/*
 * Groups direct-cost estimate hits under protobuf tag 1 for transport.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class DirectCostCostEstimatesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<DirectCostCostEstimatesSearchResultDto> Results { get; set; } = new
        List<DirectCostCostEstimatesSearchResultDto>();
    }
}
