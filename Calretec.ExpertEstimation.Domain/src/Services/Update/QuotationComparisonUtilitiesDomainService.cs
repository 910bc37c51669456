/*
 * Lookup helpers over quotation comparison aggregates that find a comparison, its quotes or its
 * quoters, and raise ExpertEstimationException when a required match is missing. The two GetQuote
 * overloads differ: one applies a caller predicate to a given comparison, and the other finds the
 * comparison by id through GetScenario and then finds the quote by quoter id.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class QuotationComparisonUtilitiesDomainService : DomainService, IQuotationComparisonUtilitiesDomainService
    {
        public IQuotationComparisonQuote GetQuote(QuotationComparison quoteComparison, Func<IQuotationComparisonQuote, bool> isDesiredQuote)
        {
            // With several matches the first in list order is returned; only a complete miss
            // throws.
            var desiredQuote = quoteComparison.QuotationComparisonDetails.Quotes.FirstOrDefault(isDesiredQuote);
            if (desiredQuote == null) throw new ExpertEstimationException("Required Quote for Quotation Comparison '{0}' was not found".FormatWith(quoteComparison.Name));
            return desiredQuote;
        }

        public IQuotationComparisonQuote[] GetQuotes(QuotationComparison quoteComparison, Func<IQuotationComparisonQuote, bool> isDesiredQuote)
        {
            // No match yields an empty array rather than an exception.
            return quoteComparison.QuotationComparisonDetails.Quotes.Where(isDesiredQuote).ToArray();
        }

        public IQuoter GetQuoter(QuotationComparison quoteComparison, Func<IQuoter, bool> isDesiredQuoter)
        {
            var desiredQuoter = quoteComparison.QuotationComparisonQuoterList.Quoters.FirstOrDefault(isDesiredQuoter);
            if (desiredQuoter == null) throw new ExpertEstimationException("Required Quoter was not found");
            return desiredQuoter;
        }

        public QuotationComparison GetScenario(QuotationComparisons quotations, Guid quotationId)
        {
            // SingleOrDefault throws InvalidOperationException if two comparisons share the id, so
            // ids are expected to be unique.
            var result = quotations.Comparisons.SingleOrDefault(s => s.Id == quotationId);
            if (result == null)
            {
                throw new ExpertEstimationException("Quotation Comparison with ID {0} was not found".FormatWith(quotationId));
            }
            return result;
        }

        public IQuotationComparisonQuote GetQuote(QuotationComparisons quotations, Guid quoteComparisonId, Guid quoterId)
        {
            var quotation = GetScenario(quotations, quoteComparisonId);
            // A missing comparison fails inside GetScenario before this point; two quotes for the
            // same quoter make SingleOrDefault throw.
            var result = quotation.QuotationComparisonDetails.Quotes.SingleOrDefault(q => q.QuoterId == quoterId);
            if (result == null)
            {
                throw new ExpertEstimationException("Quote for Quoter with ID {0} was not found".FormatWith(quoterId));
            }
            return result;
        }
    }
}
