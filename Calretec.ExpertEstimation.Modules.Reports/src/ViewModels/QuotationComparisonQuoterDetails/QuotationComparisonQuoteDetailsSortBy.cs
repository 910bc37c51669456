/*
 * Sort choices for quotation comparison quote details, by resource name or quoter name, each with
 * display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails
{
    public enum QuotationComparisonQuoteDetailsSortBy
    {
        [Description("Resource Name")]
        ResourceName,
        [Description("Quoter Name")]
        QuoterName,
    }
}
