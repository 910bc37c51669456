/*
 * Narrows a cost estimate update to a single item: the comparison, subcontractor and subcontractor
 * item ids together locate it, and the dto carries the change.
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
    public class UpdateSubcontractorItemCostEstimateRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid SubcontractorId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Guid SubcontractorItemId { get; set; }

        /// <summary>
        /// Null unless set, since it has no initializer; tag 4 follows the three id tags.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public UpdateCostEstimateDto UpdatedCostEstimate { get; set; }
    }
}
