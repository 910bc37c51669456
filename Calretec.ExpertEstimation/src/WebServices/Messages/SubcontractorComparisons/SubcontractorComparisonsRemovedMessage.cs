using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when (an array of) <c>SubcontractorComparisonDto</c>s are removed from the Dtos list.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonsRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the base project id comes from the stream.
        /// </summary>
        private SubcontractorComparisonsRemovedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonsRemovedMessage(Guid projectId, Guid[] removedSubcontractorComparisonIds) : base(projectId)
        {
            // Not null-checked; null replaces the empty default.
            RemovedSubcontractorComparisonIds = removedSubcontractorComparisonIds;
        }

        /// <summary>
        /// Contains the Ids of the removed <c>SubcontractorComparisonDto</c>s.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Guid[] RemovedSubcontractorComparisonIds { get; set; }                   = Array.Empty<Guid>();
    }
}
