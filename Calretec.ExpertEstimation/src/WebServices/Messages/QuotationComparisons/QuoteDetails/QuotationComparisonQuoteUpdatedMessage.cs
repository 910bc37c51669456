/*
 * Reports updated quotes of one quotation comparison as a map from id to full QuoterDto; neither
 * member has a DataMember, so only protobuf-net serializes them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.QuoteDetails
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoteUpdatedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoteUpdatedMessage() : base(Guid.Empty)
        {
            // Gives the parameterless path an empty map; the other constructor stores the caller's
            // map by reference, null included.
            this.QuoterDtoById = new Dictionary<Guid, QuoterDto>();
        }

        public QuotationComparisonQuoteUpdatedMessage(Guid projectId, Guid quotationComparisonId, Dictionary<Guid, QuoterDto> quoterDtoById) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            QuoterDtoById = quoterDtoById;
        }

        /// <summary>
        /// Tag 1 holds the comparison id and tag 2 the map; these numbers must stay stable for
        /// payloads already written.
        /// </summary>
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; private set; }

        [ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, QuoterDto> QuoterDtoById { get; private set; }
    }
}
