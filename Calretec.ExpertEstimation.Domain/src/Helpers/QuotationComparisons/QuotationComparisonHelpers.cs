/*
 * Creates a quotation comparison with the default name, made distinct from the names of the
 * existing comparisons.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Helpers.QuotationComparisons
{
    public static class QuotationComparisonHelpers
    {
        private const string DefaultQuotationComparisonName = "Quotation Comparison";

        public static IQuotationComparisonDomainModel CreateNewComparison(IQuotationComparisonDomainModel[] existingComparisons)
        {
            // A null array throws here, while an empty array leaves the default name with nothing
            // to avoid.
            var comparisonNames = existingComparisons.Select(i => i.Name).ToArray();
            // Names are compared ignoring case under the current culture, and " ({0})" is passed
            // as the suffix format for the unique name.
            return QuotationComparisonDomainModel.CreateNewComparison(
                DefaultQuotationComparisonName.ToUniqueString(comparisonNames, StringComparison.CurrentCultureIgnoreCase,
                    " ({0})"));
        }
    }
}
