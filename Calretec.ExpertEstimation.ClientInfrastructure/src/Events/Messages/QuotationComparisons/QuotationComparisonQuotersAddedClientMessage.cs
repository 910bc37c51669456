/*
 * Carries a comparison Guid and the Guids of newly added quoters, set once in the constructor and
 * exposed through get-only properties.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonQuotersAddedClientMessage : ClientMessageBase
    {
        public Guid QuotationComparisonId { get; }

        public Guid[] NewQuoterIds { get; }

        public QuotationComparisonQuotersAddedClientMessage(Guid quotationComparisonId, Guid[] newQuoterIds)
        {
            QuotationComparisonId = quotationComparisonId;
            NewQuoterIds = newQuoterIds;
        }
    }
}
