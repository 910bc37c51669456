/*
 * Carries the project id, a quotation comparison resource model and its comparison id for a
 * line-number change, adding nothing to QuotationResourceRelatedFact, which stores all three.
 */
using System;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationResources
{
    public class QuotationResourceLineNumberChanged : QuotationResourceRelatedFact
    {
        public QuotationResourceLineNumberChanged
        (
            Guid projectId,
            IQuotationComparisonResourceDomainModel quotationResource,
            Guid quotationComparisonId
        ) : base
        (projectId, quotationResource, quotationComparisonId){ }
    }
}
