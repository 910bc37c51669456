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
    /// Asks for the summary of the cost estimate of a subcontractor, with its calculated results.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorCostEstimateSummaryRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; set; }
    }
}
