/*
 * Identifies one subcontractor item by three GUIDs, for comparison, subcontractor and item, and
 * carries the ManagedDefineListDto to apply to that item's cost estimate. The same type serves as
 * both request and response contract.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class UpdateSubcontractorItemCostEstimateManagedDefinesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Guid properties that are not set default to Guid.Empty, and receivers should treat that
        /// value as not chosen.
        /// </summary>
        [ProtoMember(1)]
        [DataMember()]
        public Guid SubcontractorComparisonId { get; set; }
        [ProtoMember(2)]
        [DataMember()]
        public Guid SubcontractorId { get; set; }
        [ProtoMember(3)]
        [DataMember()]
        public Guid SubcontractorItemId { get; set; }
        /// <summary>
        /// ManagedDefines has no initializer, so it is null unless the sender sets it.
        /// </summary>
        [ProtoMember(4)]
        [DataMember()]
        public ManagedDefineListDto ManagedDefines { get; set; }
    }
}
