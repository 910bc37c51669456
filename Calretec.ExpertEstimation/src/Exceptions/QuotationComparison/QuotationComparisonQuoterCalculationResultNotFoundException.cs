/*
 * Exception for a quoter that has no calculated result in a comparison. The quoter name fills {0}
 * and the comparison name fills {1}, following the constructor's argument order.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoterCalculationResultNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "There is no Calculated Result for the Quoter '{0}' in the Quotation Comparison '{1}'.";
        public QuotationComparisonQuoterCalculationResultNotFoundException(string quoterName, string comparisonName)
            : base(MessageTemplate.FormatWith(quoterName, comparisonName)) { }
    }
}
