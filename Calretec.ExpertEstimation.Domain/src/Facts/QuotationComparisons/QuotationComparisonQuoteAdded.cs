/*
 * Carries the project id, handed to ProjectRelatedFact, and the QuotationComparisonQuote entity
 * that was added, stored as given behind a public setter.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.QuoteDetails;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoteAdded : ProjectRelatedFact
    {
        public QuotationComparisonQuoteAdded(Guid projectId, QuotationComparisonQuote quote)
            : base(projectId)
        {
            Quote = quote;
        }

        public QuotationComparisonQuote Quote { get; set; }
    }
}
