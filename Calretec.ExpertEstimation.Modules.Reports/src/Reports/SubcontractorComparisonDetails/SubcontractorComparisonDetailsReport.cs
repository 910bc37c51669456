/*
 * Lists subcontractor comparisons as a three-column text table of name, description and status.
 * Binding and formatter setup happen in the constructor, while the table band itself is added by
 * the callback passed to AddDynamicContent.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonDetails
{
    /// <summary>
    /// Subcontractor comparison details: one row per selected comparison.
    /// </summary>
    public class SubcontractorComparisonDetailsReport : ExpertEstimationReport
    {
        public SubcontractorComparisonDetailsReport(SubcontractorComparisonDetailsReportModel reportModel)
            : base(reportModel)
        {
            // The model is the single record, and its Comparisons feed the rows.
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // All three columns are plain text.
                PlainReportLayout.AddTableBand(this, "Comparisons", width, formatters,
                    new ReportColumn("Name", "Name"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Status", "Status"));
            });
        }
    }
}
