/*
 * Exception with one fixed message for a request to remove quoters when there are none to remove;
 * its constructor takes no arguments.
 */
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonNoQuotersToRemoveException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "No quoters to remove.";
        public QuotationComparisonNoQuotersToRemoveException()
            : base(MessageTemplate) { }
    }
}
