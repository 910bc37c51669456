/*
 * Exception for confirming a quoter that is already confirmed. The quoter name fills {0} and the
 * comparison name fills {1}, and both appear between single quotes in the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonCannotConfirmQuoterThatIsAlreadyConfirmedException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quoter '{0}' from Quotation Comparison '{1}' cannot be confirmed as they are already Confirmed.";
        public QuotationComparisonCannotConfirmQuoterThatIsAlreadyConfirmedException(string quoterName, string quotationComparisonName)
            : base(MessageTemplate.FormatWith(quoterName, quotationComparisonName))
        { }
    }
}
