/*
 * Reports resource changes in one comparison as added, removed and updated Guid arrays, alongside
 * the comparison Guid, all fixed once the message is constructed.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Resources
{
    public class QuotationComparisonResourcesUpdatedClientMessage : ClientMessageBase
    {
        public QuotationComparisonResourcesUpdatedClientMessage(Guid quotationComparisonId, Guid[] addedQuotationComparisonResourceIds, Guid[] removedQuotationComparisonResourceIds, Guid[] updatedQuotationComparisonResourceIds)
        {
            QuotationComparisonId = quotationComparisonId;
            AddedQuotationComparisonResourceIds = addedQuotationComparisonResourceIds;
            RemovedQuotationComparisonResourceIds = removedQuotationComparisonResourceIds;
            UpdatedQuotationComparisonResourceIds = updatedQuotationComparisonResourceIds;
        }

        /// <summary>
        /// Unlike the arrays, this property has a private setter, but nothing in the class writes
        /// it after the constructor, so in practice it is just as fixed.
        /// </summary>
        public Guid QuotationComparisonId { get; private set; }
        public Guid[] AddedQuotationComparisonResourceIds { get; }
        public Guid[] RemovedQuotationComparisonResourceIds { get; }
        public Guid[] UpdatedQuotationComparisonResourceIds { get; }
    }
}
