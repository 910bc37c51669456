/*
 * Exception raised when the selected quoter in a comparison has no calculated result, which stops
 * ranking. Only the comparison name fills {0} of the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonNoSelectedQuoterCalculatedResultException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "There is no Calculated Result for the Quoter marked as Selected in the Quotation Comparison '{0}'. Ranking cannot be calculated.";
        public QuotationComparisonNoSelectedQuoterCalculatedResultException(string quotationComparisonName)
            : base(MessageTemplate.FormatWith(quotationComparisonName))
        { }
    }
}
