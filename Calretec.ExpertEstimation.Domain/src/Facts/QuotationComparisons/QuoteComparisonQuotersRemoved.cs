/*
 * Reports that several quoters were removed from one quotation comparison, carrying the comparison
 * id and the removed quoter models as an array; both are read-only and the array is kept as
 * passed.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuoteComparisonQuotersRemoved : ProjectRelatedFact
    {
        public QuoteComparisonQuotersRemoved(Guid projectId,
                                              Guid quotationComparisonId,
                                              IQuotationComparisonQuoterDomainModel[] quoters) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            Quoters = quoters;
        }

        public Guid QuotationComparisonId { get; }

        public IQuotationComparisonQuoterDomainModel[] Quoters { get; }
    }
}
