/*
 * Exception for a comparison with no quoter marked as selected. The constructor builds its message
 * through the public GetErrorMessage helper.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonNoSelectedQuoterException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "There is no Quoter marked as Selected in the Quotation Comparison '{0}'.";
        public QuotationComparisonNoSelectedQuoterException(string quotationComparisonName)
            : base(GetErrorMessage(quotationComparisonName))
        { }

        /// <summary>
        /// Public and static, so other code can produce the exact exception message text without
        /// creating or throwing the exception.
        /// </summary>
        public static string GetErrorMessage(string quotationComparisonName)
        {
            return MessageTemplate.FormatWith(quotationComparisonName);
        }
    }
}
