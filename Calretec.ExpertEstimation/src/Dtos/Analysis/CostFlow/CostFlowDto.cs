/*
 * Wraps the list of cost-flow rows. The list starts empty rather than null, so readers can iterate
 * it unless a caller assigns null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CostFlow
{
    [ProtoContract]
    [DataContract]
    public class CostFlowDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<CostFlowResultDto> Results { get; set; } = new List<CostFlowResultDto>();
    }
}
