using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the independent cost estimate percent of one subcontractor item has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorItemIndependentCostEstimatePercentChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor.
        /// </summary>
        private SubcontractorItemIndependentCostEstimatePercentChangedMessage() : base(Guid.Empty) { }

        public SubcontractorItemIndependentCostEstimatePercentChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, Guid subcontractorItemId, decimal? independentCostEstimatePercent) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            SubcontractorItemId = subcontractorItemId;
            IndependentCostEstimatePercent = independentCostEstimatePercent;
        }

        /// <summary>
        /// Tags 1 to 4 are the binary contract; keep them stable.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid SubcontractorItemId { get; private set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? IndependentCostEstimatePercent { get; private set; }
    }
}
