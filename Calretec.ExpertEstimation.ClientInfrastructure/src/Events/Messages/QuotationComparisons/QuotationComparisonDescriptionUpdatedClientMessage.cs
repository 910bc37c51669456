/*
 * Carries the Guids of comparisons whose description changed, as an array stored by reference and
 * exposed read-only.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonDescriptionUpdatedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedComparisonIds { get; }
        public QuotationComparisonDescriptionUpdatedClientMessage(Guid[] updatedComparisonIds)
        {
            UpdatedComparisonIds = updatedComparisonIds;
        }
    }
}
