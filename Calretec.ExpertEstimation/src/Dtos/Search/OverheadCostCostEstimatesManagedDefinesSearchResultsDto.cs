/*
 * Wraps overhead managed-define hits as one list at tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class OverheadCostCostEstimatesManagedDefinesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<OverheadCostCostEstimatesManagedDefinesSearchResultDto> Results { get; set; } = new
        List<OverheadCostCostEstimatesManagedDefinesSearchResultDto>();
    }
}
