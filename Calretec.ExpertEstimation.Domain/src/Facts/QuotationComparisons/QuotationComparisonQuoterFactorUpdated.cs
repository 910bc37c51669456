/*
 * Reports a changed quoter factor within a quotation comparison, carrying the comparison id and
 * the quoter model; the id is fixed at construction, but the quoter property can still be
 * reassigned.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoterFactorUpdated : ProjectRelatedFact
    {
        public QuotationComparisonQuoterFactorUpdated(Guid projectId, Guid quotationComparisonId, IQuotationComparisonQuoterDomainModel quoter) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            Quoter = quoter;
        }

        public Guid QuotationComparisonId { get; }
        public IQuotationComparisonQuoterDomainModel Quoter { get; set; }
    }
}
