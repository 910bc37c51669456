/*
 * Prints a table of resource usages in which each row gives its full path, line, quantity and
 * total, plus running cumulative figures. The report binds the model as its one record and defers
 * building the table band to AddDynamicContent.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ResourceUsage;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ResourceUsage
{
    /// <summary>
    /// Resource usage tree: one row per usage of the selected resources, with its path.
    /// </summary>
    public class ResourceUsageTreeReport : ExpertEstimationReport
    {
        public ResourceUsageTreeReport(ResourceUsageTreeReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // Width and formatters are fixed before the callback and shared into it.
            AddDynamicContent(() =>
            {
                // ReportedResources supplies the rows. Line is plain text, while the node and
                // cumulative figures use the quantity and total formats in pairs.
                PlainReportLayout.AddTableBand(this, "ReportedResources", width, formatters,
                    new ReportColumn("Usage", "FullPathName"),
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Quantity", "NodeQuantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Total", "NodeTotal", ReportColumnFormat.Total),
                    new ReportColumn("Cumulative Quantity", "CumulativeQuantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Cumulative Total", "CumulativeTotal", ReportColumnFormat.Total));
            });
        }
    }
}
