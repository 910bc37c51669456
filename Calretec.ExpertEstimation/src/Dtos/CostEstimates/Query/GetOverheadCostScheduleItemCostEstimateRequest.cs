/*
 * Requests the cost estimate of one overhead cost schedule item through the same interface as its
 * direct counterpart.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    [ProtoContract]
    [DataContract]
    public class GetOverheadCostScheduleItemCostEstimateRequest : IGetScheduleItemCostEstimateRequest, IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ScheduleItemId { get; set; }
    }
}
