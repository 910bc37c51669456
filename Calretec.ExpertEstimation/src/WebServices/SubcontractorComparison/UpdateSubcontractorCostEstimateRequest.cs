/*
 * Targets one subcontractor within a comparison by two ids and carries the update dto for its cost
 * estimate.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class UpdateSubcontractorCostEstimateRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid SubcontractorId { get; set; }

        /// <summary>
        /// Has no default, so it stays null unless the caller assigns it.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public UpdateCostEstimateDto UpdatedCostEstimate { get; set; }
    }
}
