/*
 * Produces the currency analysis report. The model is the single top-level record, and one
 * AddDynamicContent callback adds two table bands: direct items first, overhead items second. Both
 * bands use the same formatters and width and have the same seven columns.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencyAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CurrencyAnalysis
{
    /// <summary>
    /// Currency analysis: the direct items, then the overhead items.
    /// </summary>
    public class CurrencyAnalysisReport : ExpertEstimationReport
    {
        public CurrencyAnalysisReport(CurrencyAnalysisReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // One width serves both bands, so their columns share the same space.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                PlainReportLayout.AddTableBand(this, "DirectItems", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Rate", "EstimatedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "EstimatedTotal", ReportColumnFormat.Total));
                // This column list repeats the direct band's list instead of sharing it. A column
                // change must be made to both lists to keep the two sections aligned.
                PlainReportLayout.AddTableBand(this, "OverheadItems", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Rate", "EstimatedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "EstimatedTotal", ReportColumnFormat.Total));
            });
        }
    }
}
