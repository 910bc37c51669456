/*
 * Prints the project's cost build-up, from direct cost to project total, as labelled fields in the
 * detail band rather than as a table. The single model record supplies every value, and the fields
 * are added by a callback registered with AddDynamicContent.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectSummary
{
    /// <summary>
    /// Project summary: the project's cost, margin and total figures, one per row.
    /// </summary>
    public class ProjectSummaryReport : ExpertEstimationReport
    {
        public ProjectSummaryReport(ProjectSummaryReportModel reportModel)
            : base(reportModel)
        {
            // One record: each field reads straight from the model, so the detail band prints
            // once.
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // Width of the page between the margins, handed to the field layout.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Fields go into Detail itself, not into a new band, and all nine use the total
                // format. Header text and model field differ in places; for example, "Post-Margin
                // Adjustment" reads PostmarginAdjustment.
                PlainReportLayout.AddFieldRows(Detail, width, formatters,
                    new ReportColumn("Direct Cost", "DirectTotal", ReportColumnFormat.Total),
                    new ReportColumn("Overhead Cost", "OverheadTotal", ReportColumnFormat.Total),
                    new ReportColumn("Risk and Opportunities", "RiskAndOpportunityTotal", ReportColumnFormat.Total),
                    new ReportColumn("Pre-Margin Adjustments", "PremarginAdjustmentTotal", ReportColumnFormat.Total),
                    new ReportColumn("Total Cost", "Total", ReportColumnFormat.Total),
                    new ReportColumn("Margin", "MarginTotal", ReportColumnFormat.Total),
                    new ReportColumn("Post-Margin Adjustment", "PostmarginAdjustment", ReportColumnFormat.Total),
                    new ReportColumn("Provisional Sums", "ProvisionalSums", ReportColumnFormat.Total),
                    new ReportColumn("Project Total", "ProjectTotal", ReportColumnFormat.Total));
            });
        }
    }
}
