/*
 * Builds a report that prints its model's metrics as one five-column table, with the minimum,
 * maximum and result columns in quantity format. The constructor binds the model, bundles the
 * inherited cell formatters and registers a callback that adds the table band later.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.MetricDetails
{
    /// <summary>
    /// Metric details: one row per selected metric.
    /// </summary>
    public class MetricDetailsReport : ExpertEstimationReport
    {
        public MetricDetailsReport(MetricDetailsReportModel reportModel)
            : base(reportModel)
        {
            // A one-element array, so the report's detail pass runs once, over the model itself.
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // Printable width between the margins. For example, a page of 2100 with margins of 100
            // and 100 gives 1900. The value is captured when the constructor runs, so later margin
            // changes don't reach the table.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                PlainReportLayout.AddTableBand(this, "Metrics", width, formatters,
                    new ReportColumn("Metric", "MetricName"),
                    new ReportColumn("Description", "MetricDescription"),
                    new ReportColumn("Minimum", "MinimumValue", ReportColumnFormat.Quantity),
                    new ReportColumn("Maximum", "MaximumValue", ReportColumnFormat.Quantity),
                    new ReportColumn("Result", "ResultValue", ReportColumnFormat.Quantity));
            });
        }
    }
}
