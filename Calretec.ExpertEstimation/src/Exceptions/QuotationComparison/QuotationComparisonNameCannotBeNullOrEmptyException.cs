/*
 * Exception with one fixed message for a quotation comparison name that is null or empty; its
 * constructor takes no arguments.
 */
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonNameCannotBeNullOrEmptyException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quotation Comparison cannot have a Name that is null or empty.";

        public QuotationComparisonNameCannotBeNullOrEmptyException() : base(MessageTemplate) { }
    }
}
