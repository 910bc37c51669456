/*
 * Carries the project id, handed to ProjectRelatedFact, and the QuotationComparisonQuote entity
 * that was removed, typed as the concrete class rather than an interface.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.QuoteDetails;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoteRemoved : ProjectRelatedFact
    {
        public QuotationComparisonQuoteRemoved(Guid projectId, QuotationComparisonQuote quote) :
            base(projectId)
        {
            Quote = quote;
        }

        public QuotationComparisonQuote Quote { get; set; }
    }
}
