/*
 * Reports that a quoter's lines changed, carrying the whole quotation comparison model and the
 * quoter model instead of their ids, so listeners get both objects directly; neither property can
 * be reassigned after construction.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class QuotationComparisonQuoterLinesUpdated : ProjectRelatedFact
    {
        public QuotationComparisonQuoterLinesUpdated(
            Guid projectId,
            IQuotationComparisonDomainModel quotationComparison,
            IQuotationComparisonQuoterDomainModel quoter) : base(projectId)
        {
            QuotationComparison = quotationComparison;
            Quoter = quoter;
        }

        public IQuotationComparisonDomainModel QuotationComparison { get; }

        public IQuotationComparisonQuoterDomainModel Quoter { get; }
    }
}
