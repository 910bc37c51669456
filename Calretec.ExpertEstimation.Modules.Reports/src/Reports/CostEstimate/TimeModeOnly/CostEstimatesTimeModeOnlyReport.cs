/*
 * Produces the cost estimates report for the time calculation mode. It wraps the model as a
 * one-record data source and, through AddDynamicContent, adds a single item band of line, item,
 * description, unit, quantity and mode.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate.TimeModeOnly
{
    /// <summary>
    /// Cost estimates report for schedules whose estimates all use the time calculation mode: one row
    /// per schedule item.
    /// </summary>
    public class CostEstimatesTimeModeOnlyReport : ExpertEstimationReport
    {
        public CostEstimatesTimeModeOnlyReport(CostEstimatesReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // The page width less both margins is fixed here, before the callback captures it.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Only Quantity carries a ReportColumnFormat. Line, Item and Mode are passed
                // without one, like the text columns.
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Mode", "Mode"));
            });
        }
    }
}
