/*
 * Exception for order numbers already used in a comparison. The name comes first in the
 * constructor but fills {1}; the params numbers are comma-joined into {0}, so ("X", 3, 4) yields
 * "3,4".
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonDuplicateOrderNumbersInComparisonException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Resource(s) with Order Number {0} have already been used in a Quotation Comparison '{1}'";
        public QuotationComparisonDuplicateOrderNumbersInComparisonException(string comparisonName, params int[] orderNumbers)
            : base(MessageTemplate.FormatWith(string.Join(",", orderNumbers), comparisonName)){}
    }
}
