/*
 * Prints spread allocations item by item: line, item number, description, quantity, unit,
 * estimated rate and total, and allocated value. The model is bound as the single record, and a
 * deferred callback builds the table from DirectFocusItems.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadAllocations.DirectFocus
{
    /// <summary>
    /// Spread allocations seen from the direct cost items: one row per item with the value allocated
    /// to it.
    /// </summary>
    public class DirectFocusSpreadAllocationReport : ExpertEstimationReport
    {
        public DirectFocusSpreadAllocationReport(SpreadAllocationsReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // Printable width between the margins, fixed here and used for all eight columns.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Rate uses the rate format and both money columns the total format. Line, Item,
                // Description and Unit stay plain text.
                PlainReportLayout.AddTableBand(this, "DirectFocusItems", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Rate", "EstimatedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "EstimatedTotal", ReportColumnFormat.Total),
                    new ReportColumn("Allocated", "TotalAllocatedValue", ReportColumnFormat.Total));
            });
        }
    }
}
