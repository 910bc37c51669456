/*
 * Carries freshly calculated quotation comparison results for one project as a list that only
 * protobuf-net serializes, since the list has no DataMember.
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
    public sealed class QuotationComparisonQuoteResultsCalculatedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoteResultsCalculatedMessage() : base(Guid.Empty)
        {
            QuotationComparisonResults = new List<QuotationComparisonResultDto>();
        }

        public QuotationComparisonQuoteResultsCalculatedMessage(Guid projectId, List<QuotationComparisonResultDto> updatedQuotationComparisons)
            : base(projectId)
        {
            // Copies the incoming list, so later changes to the caller's list are not sent; a null
            // argument throws ArgumentNullException.
            QuotationComparisonResults = new List<QuotationComparisonResultDto>(updatedQuotationComparisons);
        }

        [ProtoMember(1, OverwriteList = true)]
        public List<QuotationComparisonResultDto> QuotationComparisonResults { get; set; }
    }
}
