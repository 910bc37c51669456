/*
 * Carries a comparison Guid and the removed quoter Guids; both are read-only after construction,
 * though the array elements can still be written.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonQuotersRemovedClientMessage : ClientMessageBase
    {
        public Guid QuotationComparisonId { get; }

        public Guid[] RemovedQuoterIds { get; }

        public QuotationComparisonQuotersRemovedClientMessage(Guid quotationComparisonId, Guid[] removedQuoterIds)
        {
            QuotationComparisonId = quotationComparisonId;
            RemovedQuoterIds = removedQuoterIds;
        }
    }
}
