using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the <c>SubcontractorComparisonItemDto</c> has been calculated by the Server.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorItemCalculatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the base project id is filled from the stream.
        /// </summary>
        private SubcontractorItemCalculatedMessage() : base(Guid.Empty) { }

        /// <param name="projectId">The Id of the <c>ProjectDto</c> that is currently open on the Client.</param>
        /// <param name="subcontractorItemId">The Id of the <c>SubcontractorItemDto</c> for which the properties have been reloaded.</param>
        /// <param name="costEstimateValue">The calculated <c>CostEstimateValue</c> of the <c>SubcontractorCostEstimate</c>, copied into <c>SubcontractorItemDto</c> for easier access.</param>
        public SubcontractorItemCalculatedMessage(Guid projectId, Guid subcontractorItemId, decimal costEstimateValue)
            : base(projectId)
        {
            SubcontractorItemId = subcontractorItemId;
            // The value is copied onto the item so the client need not open the cost estimate.
            CostEstimateValue = costEstimateValue;
        }

        /// <summary>
        /// Tag 1 is the value and tag 2 the item id; this differs from the constructor order but is
        /// what the binary contract uses.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public decimal CostEstimateValue { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorItemId { get; private set; }
    }
}
