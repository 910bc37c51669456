/*
 * Records whether one quoter's quote in one quotation comparison is confirmed, identifying both by
 * id under a project.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoteConfirmedChangedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoteConfirmedChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Parameters map one to one onto tags 1 to 3 in the same order; a new field needs a new
        /// tag number rather than a reused one, or older payloads are misread.
        /// </summary>
        public QuotationComparisonQuoteConfirmedChangedMessage(Guid projectId, Guid quotationComparisonId, Guid quoterId, bool isConfirmed)
            : base(projectId)
        {
            this.QuotationComparisonId = quotationComparisonId;
            this.QuoterId = quoterId;
            this.IsConfirmed = isConfirmed;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterId { get; private set; }

        [DataMember]
        [ProtoMember(3)]
        public bool IsConfirmed { get; private set; }
    }
}
