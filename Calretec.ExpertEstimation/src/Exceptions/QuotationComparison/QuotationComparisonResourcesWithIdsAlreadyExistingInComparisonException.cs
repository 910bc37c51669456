/*
 * Exception for resources already used in a comparison. The names are single-quoted and joined
 * with ", " into {0}, and the comparison name fills {1}, so ("C", "A", "B") gives "'A', 'B'".
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResourcesWithIdsAlreadyExistingInComparisonException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Resource(s) {0} have already been used in a Quotation Comparison '{1}'.";
        public QuotationComparisonResourcesWithIdsAlreadyExistingInComparisonException(string comparisonName, params string[] resourceNames)
            : base(MessageTemplate.FormatWith(string.Join(", ", resourceNames.Select(name => $"'{name}'")), comparisonName))
        { }
    }
}
