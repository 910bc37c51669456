/*
 * Declares lookups over quotation comparisons. The predicate overloads search one comparison for a
 * quote, an array of quotes, or a quoter. The Guid overloads pick a scenario from the collection,
 * or a quote by comparison and quoter ids.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IQuotationComparisonUtilitiesDomainService
    {
        IQuotationComparisonQuote GetQuote(QuotationComparison quoteComparison, Func<IQuotationComparisonQuote, bool> isDesiredQuote);
        IQuoter GetQuoter(QuotationComparison quoteComparison, Func<IQuoter, bool> isDesiredQuoter);
        QuotationComparison GetScenario(QuotationComparisons quotations, Guid quotationId);
        IQuotationComparisonQuote GetQuote(QuotationComparisons quotations, Guid quoteComparisonId, Guid quoterId);
        IQuotationComparisonQuote[] GetQuotes(QuotationComparison quoteComparison, Func<IQuotationComparisonQuote, bool> isDesiredQuote);
    }
}
