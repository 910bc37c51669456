/*
 * Carries the project id, a quotation comparison resource model and its comparison id for a
 * quoted-quantity change, adding nothing to QuotationResourceRelatedFact, which stores all three.
 */
using System;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationResources
{
    public class QuotationResourceQuotedQuantityChanged : QuotationResourceRelatedFact
    {
        public QuotationResourceQuotedQuantityChanged
        (
            Guid projectId,
            IQuotationComparisonResourceDomainModel quotationResource,
            Guid quotationComparisonId
        ) : base
        (projectId, quotationResource, quotationComparisonId) { }
    }
}
