/*
 * Produces the code set item summary. The model is the single data record, and inside the
 * AddDynamicContent callback one band lists each code by path with its description, quantity, unit
 * and rate. There is no total column.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CodeSetItemSummary
{
    /// <summary>
    /// Code set item summary report: one row per code of the code set, with its quantity and rate.
    /// </summary>
    public class CodeSetItemSummaryReport : ExpertEstimationReport
    {
        public CodeSetItemSummaryReport(CodeSetItemSummaryReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // The callback below captures this local, so the band uses the width as it was when
            // the constructor ran, even if PageWidth changes later.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                PlainReportLayout.AddTableBand(this, "Codes", width, formatters,
                    new ReportColumn("Code", "Path"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Rate", "Rate", ReportColumnFormat.Rate));
            });
        }
    }
}
