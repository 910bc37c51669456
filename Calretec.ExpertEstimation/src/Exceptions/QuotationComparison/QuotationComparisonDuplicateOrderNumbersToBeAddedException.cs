/*
 * Exception for a batch of resources to be added whose order numbers repeat. Only the comparison
 * name fills the message; the repeated numbers themselves are not reported.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonDuplicateOrderNumbersToBeAddedException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "A duplicate order Number in the Resources to added to Quotation Comparison '{0}'";
        public QuotationComparisonDuplicateOrderNumbersToBeAddedException(string comparisonName)
            : base(MessageTemplate.FormatWith(comparisonName)) { }
    }
}
