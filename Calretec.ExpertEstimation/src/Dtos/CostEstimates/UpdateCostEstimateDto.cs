/*
 * Carries the lines, calculation mode and represented kind for updating a cost estimate; it has no
 * id of its own, so the estimate it applies to is not named inside it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [ProtoContract]
    [DataContract]
    public class UpdateCostEstimateDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<CostEstimateLineDto> Lines { get; set; } = new List<CostEstimateLineDto>();

        [ProtoMember(2)]
        [DataMember]
        public CostEstimateCalculationMode Mode { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public EstimateRepresents EstimateRepresents { get; set; }
    }
}
