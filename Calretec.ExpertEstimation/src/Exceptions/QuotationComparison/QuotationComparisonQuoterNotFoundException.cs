/*
 * Exception for a quoter Guid that cannot be found in one named comparison. The id fills {0} and
 * the comparison name fills {1}, quoted, in the constructor's order.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoterNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quotation Comparison Quoter with Id {0} was not found in Quotation Comparison '{1}'.";
        public QuotationComparisonQuoterNotFoundException(Guid quoterId, string quotationComparisonName)
            : base(MessageTemplate.FormatWith(quoterId, quotationComparisonName)) { }
    }
}
