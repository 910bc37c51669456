/*
 * Wraps matrix template cost-estimate hits as a repeated field at tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateCostEstimateSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<MatrixCostEstimateTemplateCostEstimateSearchResultDto> Results { get; set; } = new
        List<MatrixCostEstimateTemplateCostEstimateSearchResultDto>();
    }
}
