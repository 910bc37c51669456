/*
 * Carries the project id, handed to ProjectRelatedFact, and the removed quote details, typed as
 * the IQuotationComparisonQuote interface rather than a concrete entity.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoteDetailsRemoved : ProjectRelatedFact
    {
        public QuotationComparisonQuoteDetailsRemoved(Guid projectId, IQuotationComparisonQuote quoteDetails) : base(projectId)
        {
            QuoteDetails = quoteDetails;
        }

        public IQuotationComparisonQuote QuoteDetails { get; set; }
    }
}
