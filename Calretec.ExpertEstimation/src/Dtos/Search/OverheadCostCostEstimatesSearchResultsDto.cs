/*
 * Carries overhead estimate hits in one list at tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class OverheadCostCostEstimatesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<OverheadCostCostEstimatesSearchResultDto> Results { get; set; } = new
        List<OverheadCostCostEstimatesSearchResultDto>();
    }
}
