/*
 * Root model of the spread allocations report. It holds two item arrays, one per view, next to the
 * AllocatedItemFocus flag, plus flags for whether the spread is out of date and whether only items
 * with allocations are shown.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.AllocatedItemFocus;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.DirectFocus;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations
{
    public class SpreadAllocationsReportModel : ExpertEstimationReportModel
    {
        public bool IsSpreadOutOfDate { get; set; }
        public bool AllocatedItemFocus { get; set; }
        public bool OnlyShowItemsWithAllocations { get; set; }

        public DirectFocusSpreadAllocationsItemReportModel[] DirectFocusItems { get; set; }
        public AllocatedItemFocusSpreadAllocationsItemReportModel[] AllocatedItemFocusItems { get; set; }
    }
}
