/*
 * Wraps the matrix template managed-define hits in one list under tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultDto> Results { get; set; } = new
        List<MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultDto>();
    }
}
