/*
 * Builds an item listing report with one table band of seven columns, including the rate and total
 * in the selected unit. The constructor binds the model, gathers the cell formatters and the
 * printable width, then hands the table setup to AddDynamicContent as a delegate instead of adding
 * it at once.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ItemResourceUnitAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ItemResourceUnitAnalysis
{
    /// <summary>
    /// Item resource unit analysis: one row per item with its rate and total in the selected unit.
    /// </summary>
    public class ItemResourceUnitAnalysisReport : ExpertEstimationReport
    {
        public ItemResourceUnitAnalysisReport(ItemResourceUnitAnalysisReportModel reportModel)
            : base(reportModel)
        {
            // Wrapping the model in a one-element array makes it the report's single data source
            // record.
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // Usable width between the margins; for example a page width of 2100 with margins of
            // 100 each gives 1900.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Unit Rate", "SelectedUnitRate", ReportColumnFormat.Rate),
                    new ReportColumn("Unit Total", "SelectedUnitTotal", ReportColumnFormat.Total));
            });
        }
    }
}
