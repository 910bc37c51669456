/*
 * Exception for a resource that is already used in another quotation comparison. The resource name
 * fills {0} and the comparison name fills {1}, and both are single-quoted.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResourceAlreadyExistsInOtherComparisonException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quotation Comparison Resource '{0}' has already been used in the Quotation Comparison '{1}'.";
        public QuotationComparisonResourceAlreadyExistsInOtherComparisonException(string resourceName, string comparisonName)
            : base(MessageTemplate.FormatWith(resourceName, comparisonName)) { }
    }
}
