/*
 * Exception for a quote line that cannot be found on a quoter. The line Guid, quoter name and
 * comparison name fill {0}, {1} and {2}, in the constructor's parameter order.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoteLineNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quote Line with Id {0} was not found on Quoter '{1}' in Quotation Comparison '{2}'.";
        public QuotationComparisonQuoteLineNotFoundException(Guid quoteLineId, string quoterName, string quotationComparisonName)
            : base(MessageTemplate.FormatWith(quoteLineId, quoterName, quotationComparisonName)) { }
    }
}
