/*
 * Exception for a missing quote line belonging to a given resource. The resource Guid fills {0}
 * and the comparison name fills {1}, and both appear quoted in the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoteLineForResourceIdNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "The Quote Line for Resource Id '{0}' in the Quotation Comparison '{1}' was not found.";
        public QuotationComparisonQuoteLineForResourceIdNotFoundException(Guid resourceId, string comparisonName)
            : base(MessageTemplate.FormatWith(resourceId, comparisonName)) { }
    }
}
