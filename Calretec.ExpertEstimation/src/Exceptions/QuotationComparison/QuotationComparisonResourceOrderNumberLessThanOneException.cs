/*
 * Exception for a comparison resource order number below 1 that is rejected on update. Only the
 * comparison name fills the message; the offending order number is not shown.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResourceOrderNumberLessThanOneException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Cannot update Quotation Comparison Resource in Quotation Comparison '{0}' as Order Number cannot be less than 1.";
        public QuotationComparisonResourceOrderNumberLessThanOneException(string comparisonName)
            : base(MessageTemplate.FormatWith(comparisonName)) { }
    }
}
