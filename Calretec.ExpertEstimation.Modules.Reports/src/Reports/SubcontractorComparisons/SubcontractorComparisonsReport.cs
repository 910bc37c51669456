/*
 * Prints one row per subcontractor comparison with its chosen subcontractor, then the quoted,
 * self-performing and independent estimate totals, rank, percent difference and status. The model
 * is the only record, and the ten-column table is added by a callback passed to AddDynamicContent.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisons
{
    /// <summary>
    /// Subcontractor comparisons: one row per comparison with its selected subcontractor.
    /// </summary>
    public class SubcontractorComparisonsReport : ExpertEstimationReport
    {
        public SubcontractorComparisonsReport(SubcontractorComparisonsReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // The width is worked out once and reused for every column.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Rows come from Items, not from Comparisons as in the details report. The four
                // money columns use the total format and PercentDifference the percentage format;
                // Rank and Status are plain.
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Name", "Name"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Subcontractor", "SelectedSubcontractorName"),
                    new ReportColumn("Quoted", "QuotedTotal", ReportColumnFormat.Total),
                    new ReportColumn("Self Performing", "SelfPerformingTotal", ReportColumnFormat.Total),
                    new ReportColumn("Independent Estimate", "IndependentCostEstimateTotal", ReportColumnFormat.Total),
                    new ReportColumn("Total", "Total", ReportColumnFormat.Total),
                    new ReportColumn("Rank", "Rank"),
                    new ReportColumn("% Difference", "PercentDifference", ReportColumnFormat.Percentage),
                    new ReportColumn("Status", "Status"));
            });
        }
    }
}
