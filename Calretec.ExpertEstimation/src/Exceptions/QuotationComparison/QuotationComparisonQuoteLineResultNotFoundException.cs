/*
 * Exception for a quote line that has no calculated result. It names the resource in {0} and the
 * comparison in {1}, and both appear quoted in the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoteLineResultNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "There is no Calculated Result for the Quote Line for Resource '{0}' in the Quotation Comparison '{1}'.";
        public QuotationComparisonQuoteLineResultNotFoundException(string resourceName, string comparisonName)
            : base(MessageTemplate.FormatWith(resourceName, comparisonName)) { }
    }
}
