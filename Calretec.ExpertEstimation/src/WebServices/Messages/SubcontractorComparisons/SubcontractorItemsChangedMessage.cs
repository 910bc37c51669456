/*
 * Sends the full replacement array of items for one subcontractor in a comparison within a
 * project, serialized by DataContract and protobuf-net; OverwriteList makes protobuf-net replace
 * the array on read rather than append.
 */
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the list of <c>SubcontractorItemDto</c>s in a <c>SubcontractorDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorItemsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private, so outside code must pass both ids and an array; it passes an empty project id
        /// to the base.
        /// </summary>
        private SubcontractorItemsChangedMessage() : base(Guid.Empty) { }

        public SubcontractorItemsChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, SubcontractorItemDto[] items) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            // A null array throws ArgumentNullException; an empty array is accepted.
            Items = items ?? throw new ArgumentNullException(nameof(items));
        }

        /// <summary>
        /// Tags 1 and 2 hold the comparison and subcontractor ids, tag 3 the items.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }
        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        /// <summary>
        /// Contains the updated list of <c>SubcontractorItemDto</c>s.
        /// </summary>
        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public SubcontractorItemDto[] Items { get; private set; } = Array.Empty<SubcontractorItemDto>();
    }
}
