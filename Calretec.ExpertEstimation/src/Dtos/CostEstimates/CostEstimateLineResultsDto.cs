/*
 * Collects calculated line results for an estimate in a map keyed by line id; the map starts empty
 * rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [ProtoContract]
    [DataContract]
    public class CostEstimateLineResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, CostEstimateLineResultDto> LineResultsById { get; set; } = new Dictionary<Guid, CostEstimateLineResultDto>();
    }
}
