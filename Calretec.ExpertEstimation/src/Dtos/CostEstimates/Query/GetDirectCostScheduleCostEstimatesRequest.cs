/*
 * Requests the direct cost schedule cost estimates of one project, identified by ProjectId.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    [ProtoContract]
    [DataContract]
    public class GetDirectCostScheduleCostEstimatesRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }
    }
}
