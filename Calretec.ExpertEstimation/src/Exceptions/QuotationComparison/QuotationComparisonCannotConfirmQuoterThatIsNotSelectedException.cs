/*
 * Exception for confirming a quoter that is not the selected quoter of its comparison. The quoter
 * name goes into {0} and the comparison name into {1}, both quoted.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonCannotConfirmQuoterThatIsNotSelectedException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quoter '{0}' from Quotation Comparison '{1}' cannot be confirmed as they are not the selected Quoter.";
        public QuotationComparisonCannotConfirmQuoterThatIsNotSelectedException(string quoterName, string quotationComparisonName)
            : base(MessageTemplate.FormatWith(quoterName, quotationComparisonName))
        { }
    }
}
