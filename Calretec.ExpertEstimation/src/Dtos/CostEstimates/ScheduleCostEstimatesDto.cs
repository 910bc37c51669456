/*
 * Maps schedule item ids to their cost schedule cost estimates; protobuf-only, starting with an
 * empty map.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [ProtoContract]
    public class ScheduleCostEstimatesDto
    {
        [ProtoMember(1)]
        public Dictionary<Guid, CostScheduleCostEstimateDto> CostEstimateByItemId { get; set; } = new Dictionary<Guid, CostScheduleCostEstimateDto>();
    }
}
