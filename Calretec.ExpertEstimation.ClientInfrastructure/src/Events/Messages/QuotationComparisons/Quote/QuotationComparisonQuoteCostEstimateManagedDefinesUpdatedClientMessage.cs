/*
 * Carries a quote Guid, a quoter Guid and a ManagedDefineListDto, all fixed at construction
 * through get-only properties.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Quote
{
    public class QuotationComparisonQuoteCostEstimateManagedDefinesUpdatedClientMessage : ClientMessageBase
    {
        public QuotationComparisonQuoteCostEstimateManagedDefinesUpdatedClientMessage(Guid quoteId, Guid quoterId, ManagedDefineListDto managedDefines)
        {
            QuoteId = quoteId;
            QuoterId = quoterId;
            ManagedDefines = managedDefines;
        }

        public Guid QuoteId { get; }

        public Guid QuoterId { get; }

        /// <summary>
        /// Only the reference is fixed; the ManagedDefineListDto is shared with the sender rather
        /// than copied.
        /// </summary>
        public ManagedDefineListDto ManagedDefines { get; }
    }

}
