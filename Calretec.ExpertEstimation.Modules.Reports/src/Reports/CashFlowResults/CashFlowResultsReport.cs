/*
 * Builds the cash flow results report: the report model becomes the only data record, and one
 * table band lists each period with its cost type totals, accruals and period delta. The table is
 * laid out inside a callback handed to AddDynamicContent. That callback uses the printable width
 * and formatters worked out when the constructor runs.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CashFlowResults;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CashFlowResults
{
    /// <summary>
    /// Cash flow results: one row per period of the active cash flow, with its costs and accruals.
    /// </summary>
    public class CashFlowResultsReport : ExpertEstimationReport
    {
        public CashFlowResultsReport(CashFlowResultsReportModel reportModel)
            : base(reportModel)
        {
            // A one-element array gives the report exactly one top-level record, the model itself.
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // This is the page width less both margins. For example, a 2100-wide page with 100 on
            // each side leaves 1900.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                PlainReportLayout.AddTableBand(this, "DailyResults", width, formatters,
                    new ReportColumn("Period", "PeriodNumber"),
                    new ReportColumn("Period End", "PeriodEndDate", ReportColumnFormat.Date),
                    new ReportColumn("Labour", "TotalLabour", ReportColumnFormat.Total),
                    new ReportColumn("Material", "TotalMaterial", ReportColumnFormat.Total),
                    new ReportColumn("Plant", "TotalPlant", ReportColumnFormat.Total),
                    new ReportColumn("Subcontract", "TotalSubcontract", ReportColumnFormat.Total),
                    new ReportColumn("Other", "TotalOther", ReportColumnFormat.Total),
                    new ReportColumn("Cost Accrued", "TotalCostAccrued", ReportColumnFormat.Total),
                    new ReportColumn("Accrual", "TotalAccrual", ReportColumnFormat.Total),
                    new ReportColumn("Period Delta", "PeriodDelta", ReportColumnFormat.Total));
            });
        }
    }
}
