/*
 * Carries the project id, a quotation comparison resource model and its comparison id for a
 * linked-id change, adding nothing to QuotationResourceRelatedFact, which stores all three.
 */
using System;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationResources
{
    public class QuotationResourceLinkedIdChanged : QuotationResourceRelatedFact
    {
        public QuotationResourceLinkedIdChanged
        (
            Guid projectId,
            IQuotationComparisonResourceDomainModel quotationResource,
            Guid quotationComparisonId
        ) : base
        (projectId, quotationResource, quotationComparisonId){ }
    }
}
