/*
 * Requests the cost estimate of a single group resource, identified by its id.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    [ProtoContract]
    [DataContract]
    public class GetGroupResourceCostEstimateRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid GroupResourceId { get; set; }
    }
}
