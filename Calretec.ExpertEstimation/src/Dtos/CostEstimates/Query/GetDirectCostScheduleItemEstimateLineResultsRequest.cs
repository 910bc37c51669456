using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    /// <summary>
    /// Asks for the calculated line results of the cost estimate of a direct cost schedule item.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetDirectCostScheduleItemEstimateLineResultsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ScheduleItemId { get; set; }
    }
}
