/*
 * Exception for a single repeated order number within a named quotation comparison. The number
 * fills {0} and the comparison name fills {1} of the fixed template.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonDuplicateOrderNumberInComparisonException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Duplicate Order Number {0} for item in the Quotation Comparison '{1}'";
        public QuotationComparisonDuplicateOrderNumberInComparisonException(int orderNumber, string comparisonName)
            : base(MessageTemplate.FormatWith(orderNumber, comparisonName)) { }
    }
}
