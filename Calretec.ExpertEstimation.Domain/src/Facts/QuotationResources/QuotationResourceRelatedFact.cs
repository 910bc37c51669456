/*
 * Shared base for the quotation resource change facts shown here: it forwards the project id to
 * ProjectRelatedFact and keeps the resource model together with the comparison id it belongs to.
 */
using System;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationResources
{
    public class QuotationResourceRelatedFact : ProjectRelatedFact
    {
        /// <summary>
        /// Protected, so only derived facts can construct one; no argument is checked for null.
        /// </summary>
        protected QuotationResourceRelatedFact
        (
            Guid projectId,
            IQuotationComparisonResourceDomainModel quotationResource,
            Guid quotationComparisonId
        ) : base(projectId)
        {
            QuotationResource = quotationResource;
            QuotationComparisonId = quotationComparisonId;
        }

        public IQuotationComparisonResourceDomainModel QuotationResource { get; private set; }

        public Guid QuotationComparisonId { get; }
    }
}
