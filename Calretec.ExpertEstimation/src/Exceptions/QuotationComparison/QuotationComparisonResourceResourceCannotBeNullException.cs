/*
 * Exception for a quotation comparison resource line with no resource assigned. The line number
 * fills {0}, so 4 yields "on Line # 4 must have a Resource".
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResourceResourceCannotBeNullException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quotation Comparison Resource on Line # {0} must have a Resource assigned to be valid.";
        public QuotationComparisonResourceResourceCannotBeNullException(int quotationComparisonResourceLineNumber)
            : base(MessageTemplate.FormatWith(quotationComparisonResourceLineNumber)) { }
    }
}
