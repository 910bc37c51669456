/*
 * Describes an edit to the resources of one quotation comparison as a before-and-after pair of
 * resource arrays, plus a dictionary of the original quote lines keyed by resource id. A listener
 * can compare the two arrays to see what changed and look up a resource's earlier quote line in
 * the dictionary.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationResources
{
    public class QuotationResourceUpdated : ProjectRelatedFact
    {
        public QuotationResourceUpdated(Guid projectId, Guid quotationComparisonId, IQuotationComparisonResourceDomainModel[] previousResources, IQuotationComparisonResourceDomainModel[] newResources, Dictionary<Guid, IQuotationComparisonQuoteLineDomainModel> originalQuoteLinesByResourceId) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            OriginalQuoteLinesByResourceId = originalQuoteLinesByResourceId;
            PreviousResources = previousResources;
            NewResources = newResources;
        }
        public Guid QuotationComparisonId { get; set; }
        /// <summary>
        /// This is the caller's dictionary instance, not a copy; looking up an id absent from it
        /// through the indexer throws KeyNotFoundException, so TryGetValue suits resources that had
        /// no original line.
        /// </summary>
        public Dictionary<Guid, IQuotationComparisonQuoteLineDomainModel> OriginalQuoteLinesByResourceId { get; set; }
        public IQuotationComparisonResourceDomainModel[] PreviousResources { get; set; }
        public IQuotationComparisonResourceDomainModel[] NewResources { get; set; }
    }
}
