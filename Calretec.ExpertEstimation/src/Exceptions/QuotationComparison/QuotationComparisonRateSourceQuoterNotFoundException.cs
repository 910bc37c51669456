/*
 * Exception for a rate source quoter that cannot be found. The four arguments fill {0} to {3} in
 * the order they are passed: the rate source quoter Guid, the resource name, the quoter name and
 * the comparison name.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonRateSourceQuoterNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Rate Source Quoter with Id {0} from Resource {1} for Quoter {2} Quotation Comparison '{3}' was not found.";
        public QuotationComparisonRateSourceQuoterNotFoundException(Guid rateSourceQuoterId, string resourceName, string quoterName, string quotationComparisonName)
            : base(MessageTemplate.FormatWith(rateSourceQuoterId, resourceName, quoterName, quotationComparisonName)) { }
    }
}
