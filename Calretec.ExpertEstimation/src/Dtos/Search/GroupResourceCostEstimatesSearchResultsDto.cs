/*
 * Carries group-resource estimate hits as a list at tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class GroupResourceCostEstimatesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<GroupResourceCostEstimatesSearchResultDto> Results { get; set; } = new
        List<GroupResourceCostEstimatesSearchResultDto>();
    }
}
