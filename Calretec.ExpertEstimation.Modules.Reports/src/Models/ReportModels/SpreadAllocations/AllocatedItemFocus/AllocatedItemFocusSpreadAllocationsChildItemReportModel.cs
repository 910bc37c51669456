/*
 * A single allocation under an item in the allocated-item view, with its percentage and value.
 * AllocatedValueFormatted gives the fixed invalid text when IsInvalid is set; otherwise it gives
 * the value in the current culture's format, or empty text when the value is null.
 */
using Calretec.ExpertEstimation.Modules.Reports.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.AllocatedItemFocus
{
    public class AllocatedItemFocusSpreadAllocationsChildItemReportModel : SpreadAllocationItemReportModel
    {
        public decimal? AllocatedPercentage { get; set; }
        public decimal? AllocatedValue { get; set; }

        public string AllocatedValueFormatted => IsInvalid ? "Invalid Allocation" : AllocatedValue?.ToString() ?? string.Empty;
        public bool IsInvalid { get; set; }
    }
}
