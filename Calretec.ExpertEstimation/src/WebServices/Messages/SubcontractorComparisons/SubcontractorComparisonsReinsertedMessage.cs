using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when (an array of) <c>SubcontractorComparisonDto</c>s are re-inserted into the Dtos list.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonsReinsertedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the array keeps its empty default if no data arrives.
        /// </summary>
        private SubcontractorComparisonsReinsertedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonsReinsertedMessage(Guid projectId, SubcontractorComparisonDto[] comparisons) : base(projectId)
        {
            // Not null-checked, unlike the items messages, so null can replace the empty default.
            Comparisons = comparisons;
        }

        /// <summary>
        /// Contains the updated list of <c>SubcontractorComparisonDto</c>s.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public SubcontractorComparisonDto[] Comparisons { get; private set; } = Array.Empty<SubcontractorComparisonDto>();
    }
}
