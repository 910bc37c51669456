/*
 * Exception for selecting a quoter that is already the selected quoter. The quoter name fills {0}
 * and the comparison name fills {1}, and both appear quoted in the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoterAlreadySelectedException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quoter '{0}' in Quotation Comparison '{1}' is already marked as the selected Quoter.";
        public QuotationComparisonQuoterAlreadySelectedException(string quoterName, string quotationComparisonName)
            : base(MessageTemplate.FormatWith(quoterName, quotationComparisonName))
        { }
    }
}
