/*
 * Requests the cost estimate of one direct cost schedule item, implementing the shared schedule
 * item estimate request interface.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    [ProtoContract]
    [DataContract]
    public class GetDirectCostScheduleItemCostEstimateRequest : IGetScheduleItemCostEstimateRequest, IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ScheduleItemId { get; set; }
    }
}
