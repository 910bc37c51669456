/*
 * Describes quote line changes in one comparison: the comparison Guid, the Guids of updated
 * quoters and the removed line Guids grouped by Guid key.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonQuoteLinesUpdatedClientMessage : ClientMessageBase
    {
        public Guid QuotationComparisonId { get; }

        public Guid[] UpdatedQuoterIds { get; }

        /// <summary>
        /// Each key maps to its own Guid array, so one key with two values records two removed
        /// entries under that key.
        /// </summary>
        public Dictionary<Guid, Guid[]> RemovedQuoteLinesByQuoterId { get; }

        public QuotationComparisonQuoteLinesUpdatedClientMessage(Guid quotationComparisonId, Guid[] updatedQuoterIds, Dictionary<Guid, Guid[]> removedQuoteLinesByQuoterId)
        {
            QuotationComparisonId = quotationComparisonId;
            UpdatedQuoterIds = updatedQuoterIds;
            RemovedQuoteLinesByQuoterId = removedQuoteLinesByQuoterId;
        }
    }
}
