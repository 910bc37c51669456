using System;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when (an array of) <c>SubcontractorDtos</c> are removed from the SubcontractorDtos list.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorsRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the ids array keeps its empty default until read.
        /// </summary>
        private SubcontractorsRemovedMessage() : base(Guid.Empty) { }

        public SubcontractorsRemovedMessage(Guid projectId, Guid subcontractorComparisonId, Guid[] removedSubcontractorIds) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            // Not null-checked, so null replaces the empty default.
            RemovedSubcontractorIds = removedSubcontractorIds;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        /// <summary>
        /// Contains the Ids of the removed <c>SubcontractorDtos</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public Guid[] RemovedSubcontractorIds { get; private set; } = Array.Empty<Guid>();
    }
}
