/*
 * Wraps direct-cost managed-define hits as a single repeated protobuf field at tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class DirectCostCostEstimatesManagedDefinesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<DirectCostCostEstimatesManagedDefinesSearchResultDto> Results { get; set; } = new List
        <DirectCostCostEstimatesManagedDefinesSearchResultDto>();
    }
}
