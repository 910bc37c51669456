/*
 * Request DTO naming a subcontractor inside a subcontractor comparison, whose cost estimate is
 * wanted. It consists of two Guid keys.
 */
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
    /// Asks for the cost estimate of a subcontractor of a subcontractor comparison.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorComparisonCostEstimateRequest : IRequest
    {
        /// <summary>
        /// Protobuf tag 1. Together with SubcontractorId it names the estimate asked for.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; set; }

        /// <summary>
        /// Tag 2. This is the subcontractor within the comparison above.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; set; }
    }
}
