/*
 * Sends updated quote lines of one quotation comparison, grouped by quoter id, with each quoter's
 * lines wrapped in a QuotationComparisonQuoteLineCollectionDto. Its members carry no DataMember,
 * so only protobuf-net transmits them.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoteLinesUpdatedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoteLinesUpdatedMessage() : base(Guid.Empty)
        {
            // The parameterless path starts with an empty map so a read with no entries still
            // gives a usable dictionary.
            this.UpdatedQuoteLineByQuoterId = new Dictionary<Guid, QuotationComparisonQuoteLineCollectionDto>();
        }

        public QuotationComparisonQuoteLinesUpdatedMessage(
            Guid projectId, Guid quotationComparisonId,
            Dictionary<Guid, QuotationComparisonQuoteLineCollectionDto> updatedQuoteLineByQuoterId)
            : base(projectId)
        {
            this.QuotationComparisonId = quotationComparisonId;
            // Stored by reference; a null argument leaves the property null.
            this.UpdatedQuoteLineByQuoterId = updatedQuoteLineByQuoterId;
        }

        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; private set; }

        [ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, QuotationComparisonQuoteLineCollectionDto> UpdatedQuoteLineByQuoterId { get; private set; }
    }
}
