/*
 * Exception for a quotation comparison that lacks its original values quoter. The comparison name
 * fills {0} between single quotes in the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonOriginalValuesQuoterNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Original Values Quoter in Quotation Comparison '{0}' was not found.";
        public QuotationComparisonOriginalValuesQuoterNotFoundException(string quotationComparisonName)
            : base(MessageTemplate.FormatWith(quotationComparisonName)) { }
    }
}
