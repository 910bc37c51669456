/*
 * Reports deletion of several quotation comparisons at once, carrying the deleted comparison
 * models themselves rather than just their ids; the array property is read-only.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonsDeleted : ProjectRelatedFact
    {
        public QuotationComparisonsDeleted(Guid projectId, IQuotationComparisonDomainModel[] quotationComparisons)
            : base(projectId)
        {
            this.QuotationComparisons = quotationComparisons;
        }

        public IQuotationComparisonDomainModel[] QuotationComparisons { get; }
    }
}
