/*
 * Carries the Guid of a comparison whose resource collection was updated, in a publicly settable
 * property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Resources
{
    public class QuotationResourceCollectionUpdatedClientMessage : ClientMessageBase
    {
        public QuotationResourceCollectionUpdatedClientMessage(Guid quoteComparisonId)
        {
            QuoteComparisonId = quoteComparisonId;
        }

        public Guid QuoteComparisonId { get; set; }
    }
}
