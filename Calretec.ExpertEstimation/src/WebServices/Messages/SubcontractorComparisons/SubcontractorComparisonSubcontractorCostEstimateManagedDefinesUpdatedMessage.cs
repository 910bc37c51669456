/*
 * Carries the new managed defines of one subcontractor's cost estimate within a comparison,
 * addressed by project, comparison and subcontractor ids.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    using Calretec.ExpertEstimation.WebServices.Messages;

    /// <summary>
    /// Message to trigger when the managed defines of a <c>SubcontractorCostEstimateDto</c> (in a <c>SubcontractorItemDto</c>) has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonSubcontractorCostEstimateManagedDefinesUpdatedMessage : ProjectScopedMessage
    {
        private SubcontractorComparisonSubcontractorCostEstimateManagedDefinesUpdatedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// Argument order is subcontractorId before subcontractorComparisonId, the reverse of the
        /// protobuf tag order below, so callers must pass the subcontractor id second; swapping
        /// them still compiles because both are Guid.
        /// </summary>
        public SubcontractorComparisonSubcontractorCostEstimateManagedDefinesUpdatedMessage(Guid projectId, 
                                                                                            Guid subcontractorId,
                                                                                            Guid subcontractorComparisonId, 
                                                                                            ManagedDefineListDto managedDefines) 
            : base(projectId)
        {
            SubcontractorId = subcontractorId;
            SubcontractorComparisonId = subcontractorComparisonId;
            // The managed define list is stored as given, with no null check.
            ManagedDefines = managedDefines;
        }

        /// <summary>
        /// Tag 1 is the comparison id and tag 2 the subcontractor id; sender and receiver must use
        /// the same numbering.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        /// <summary>
        /// Contains the updated <c>ManagedDefines</c> of the <c>SubcontractorCostEstimateDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public ManagedDefineListDto ManagedDefines { get; private set; }
    }
}
