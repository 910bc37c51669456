/*
 * Exception for base resources whose base rates are linked to spreadsheet named cells and so
 * cannot join a comparison. The caller's names string is inserted unchanged into {0}.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResourcesWithBaseRateExcelLinksCannotBeAssignedToComparisonException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "The Base Resources(s) {0} have Base Rates linked to Spreadsheet Named Cells and cannot be assigned to a Quotation Comparison.";
        public QuotationComparisonResourcesWithBaseRateExcelLinksCannotBeAssignedToComparisonException(string baseResourceNames)
            : base(MessageTemplate.FormatWith(baseResourceNames))
        { }
    }
}
