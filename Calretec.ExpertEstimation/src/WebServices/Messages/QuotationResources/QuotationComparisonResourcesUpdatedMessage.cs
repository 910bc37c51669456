/*
 * Describes one batch of changes to a quotation comparison's resources in three collections:
 * updated and added DTOs keyed by resource id, and the ids of removed resources. A receiver can
 * apply all three to its own copy of that comparison.
 */
using Calretec.ExpertEstimation.Dtos.Quotations;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationResources
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class QuotationComparisonResourcesUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Creates all three collections empty, so an instance built this way with no entries on
        /// the wire has empty collections rather than null ones.
        /// </summary>
        public QuotationComparisonResourcesUpdatedMessage() : base(Guid.Empty)
        {
            UpdatedQuotationResources = new Dictionary<Guid, QuotationComparisonResourceDto>();
            AddedQuotationResources = new Dictionary<Guid, QuotationComparisonResourceDto>();
            RemovedQuotationResourceIds = new List<Guid>();
        }

        /// <summary>
        /// Stores the caller's dictionaries and list as references, not copies, so later edits by
        /// the caller show up in the message. A null argument leaves that property null.
        /// </summary>
        public QuotationComparisonResourcesUpdatedMessage(
            Guid projectId,
            Guid quotationComparisonId,
            Dictionary<Guid, QuotationComparisonResourceDto> updatedQuotationResources,
            Dictionary<Guid, QuotationComparisonResourceDto> addedQuotationResources,
            List<Guid> removedQuotationResourceIds)
            : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            UpdatedQuotationResources = updatedQuotationResources;
            AddedQuotationResources = addedQuotationResources;
            RemovedQuotationResourceIds = removedQuotationResourceIds;
        }

        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid QuotationComparisonId { get; private set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the collection set up by the constructor
        /// instead of adding deserialized entries to it.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, QuotationComparisonResourceDto> UpdatedQuotationResources { get; private set; }

        [DataMember, ProtoBuf.ProtoMember(3, OverwriteList = true)]
        public Dictionary<Guid, QuotationComparisonResourceDto> AddedQuotationResources { get; private set; }

        /// <summary>
        /// Removed resources travel as ids only, because a receiver needs nothing more to drop
        /// them.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(4, OverwriteList = true)]
        public List<Guid> RemovedQuotationResourceIds { get; private set; }
    }
}
