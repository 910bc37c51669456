/*
 * Sends the full replacement array of items for one comparison within a project. The property
 * starts as an empty array, so an instance begins with a non-null array. OverwriteList makes
 * protobuf-net replace the array on read instead of appending to it.
 */
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the list of <c>SubcontractorComparisonItemDto</c>s in a <c>SubcontractorComparisonDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonItemsChangedMessage : ProjectScopedMessage
    {
        private SubcontractorComparisonItemsChangedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonItemsChangedMessage(Guid projectId, Guid subcontractorComparisonId, SubcontractorComparisonItemDto[] items) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            // A null array throws ArgumentNullException here; an empty array is accepted.
            Items = items ?? throw new ArgumentNullException(nameof(items));
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        /// <summary>
        /// Contains the updated list of <c>SubcontractorComparisonItemDto</c>s.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public SubcontractorComparisonItemDto[] Items { get; private set; } = Array.Empty<SubcontractorComparisonItemDto>();
    }
}
