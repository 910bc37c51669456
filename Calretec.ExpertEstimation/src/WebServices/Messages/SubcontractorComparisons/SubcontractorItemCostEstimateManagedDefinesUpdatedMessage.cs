/*
 * Carries the new managed defines of the cost estimate inside one subcontractor item, addressed
 * down the chain of project, comparison, subcontractor and item ids.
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
    public sealed class SubcontractorItemCostEstimateManagedDefinesUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private, so code outside the class must supply all three ids and the defines; it passes
        /// an empty project id to the base.
        /// </summary>
        private SubcontractorItemCostEstimateManagedDefinesUpdatedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// Unlike the comparison-level managed-defines message, the parameters here follow the tag
        /// order: comparison, subcontractor, item, then the defines.
        /// </summary>
        public SubcontractorItemCostEstimateManagedDefinesUpdatedMessage(Guid projectId, 
                                                                         Guid subcontractorComparisonId, 
                                                                         Guid subcontractorId, 
                                                                         Guid subcontractorItemId, 
                                                                         ManagedDefineListDto managedDefines)
            : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            SubcontractorItemId = subcontractorItemId;
            // The managed define list is stored as given; a null argument is not rejected.
            ManagedDefines = managedDefines;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        /// <summary>
        /// The three ids together locate the item; tags 1 to 3 must match between sender and
        /// receiver.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Guid SubcontractorItemId { get; private set; }

        /// <summary>
        /// Contains the updated <c>ManagedDefines</c> of the <c>SubcontractorCostEstimateDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public ManagedDefineListDto ManagedDefines { get; private set; }
    }
}
