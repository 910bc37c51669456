/*
 * Pairs a comparison Guid with the Guids of updated quoters, both assigned once by the constructor
 * and stored without copying.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonQuotersUpdatedClientMessage : ClientMessageBase
    {
        public Guid QuotationComparisonId { get; }

        public Guid[] UpdatedQuoterIds { get; }

        public QuotationComparisonQuotersUpdatedClientMessage(Guid quotationComparisonId, Guid[] updatedQuoterIds)
        {
            QuotationComparisonId = quotationComparisonId;
            UpdatedQuoterIds = updatedQuoterIds;
        }
    }
}
