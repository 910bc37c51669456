/*
 * Lists quotation comparisons from its model as a two-column table of name and description. The
 * model is bound as the single record, and a deferred callback builds the table afterwards.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonDetails
{
    /// <summary>
    /// Quotation comparison details: one row per selected quotation comparison.
    /// </summary>
    public class QuotationComparisonDetailsReport : ExpertEstimationReport
    {
        public QuotationComparisonDetailsReport(QuotationComparisonsDetailsReportModel reportModel)
            : base(reportModel)
        {
            // The model is the only record; the table takes its rows from "Comparisons".
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Both columns are plain text, so no numeric format applies to them.
                PlainReportLayout.AddTableBand(this, "Comparisons", width, formatters,
                    new ReportColumn("Name", "Name"),
                    new ReportColumn("Description", "Description"));
            });
        }
    }
}
