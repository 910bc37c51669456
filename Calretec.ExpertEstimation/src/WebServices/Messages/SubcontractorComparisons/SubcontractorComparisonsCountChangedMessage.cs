using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when <c>HasSubcontractorComparisons</c> of a <c>ProjectDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonsCountChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the project id comes from the serialized base members.
        /// </summary>
        private SubcontractorComparisonsCountChangedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonsCountChangedMessage(Guid projectId, bool hasSubcontractorComparisons) : base(projectId)
        {
            // Only a yes-or-no flag is sent, not the actual number of comparisons.
            HasSubcontractorComparisons = hasSubcontractorComparisons;
        }

        /// <summary>
        /// Contains the updated <c>HasSubcontractorComparisons</c> value of the <c>ProjectDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public bool HasSubcontractorComparisons { get; private set; }
    }
}
