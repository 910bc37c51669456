/*
 * Prints the selected subcontractor comparisons as a name and description table. The model is
 * bound as the single record, and a deferred callback adds the table band. ItemSubReport passes
 * this same model type to its base.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetailsItemGrouped
{
    /// <summary>
    /// Subcontractor details grouped by item: one row per selected comparison.
    /// </summary>
    public class SubcontractorComparisonSubcontractorDetailsItemGroupedReport : ExpertEstimationReport
    {
        public SubcontractorComparisonSubcontractorDetailsItemGroupedReport(SubcontractorComparisonSubcontractorDetailsItemGroupedReportModel reportModel)
            : base(reportModel)
        {
            // One record, the model; the table reads Comparisons beneath it.
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Both columns are plain text, read from the model's Comparisons.
                PlainReportLayout.AddTableBand(this, "Comparisons", width, formatters,
                    new ReportColumn("Name", "Name"),
                    new ReportColumn("Description", "Description"));
            });
        }
    }
}
