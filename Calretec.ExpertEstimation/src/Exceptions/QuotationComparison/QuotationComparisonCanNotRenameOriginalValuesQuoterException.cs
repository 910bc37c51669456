/*
 * Exception with one fixed message, raised when the original values quoter is asked to be renamed;
 * its constructor takes no arguments.
 */
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonCanNotRenameOriginalValuesQuoterException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Original Values Quoter cannot be renamed.";

        public QuotationComparisonCanNotRenameOriginalValuesQuoterException() : base(MessageTemplate) { }
    }
}
