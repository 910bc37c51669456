/*
 * Carries a comparison Guid and the Guids of quoters whose details changed, both fixed at
 * construction; the array is kept by reference.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonQuoterDetailsUpdatedClientMessage : ClientMessageBase
    {
        public Guid QuotationComparisonId { get; }

        public Guid[] UpdatedQuoterIds { get; }

        public QuotationComparisonQuoterDetailsUpdatedClientMessage(Guid quotationComparisonId, Guid[] updatedQuoterIds)
        {
            QuotationComparisonId = quotationComparisonId;
            UpdatedQuoterIds = updatedQuoterIds;
        }
    }
}
