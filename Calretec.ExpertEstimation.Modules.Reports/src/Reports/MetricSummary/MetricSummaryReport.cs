/*
 * Prints the model's metrics as a single five-column table, with the three value columns formatted
 * as quantities. Layout is deferred: the constructor only binds data and gathers formatters, then
 * hands AddDynamicContent a lambda that builds the band.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricSummary;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.MetricSummary
{
    /// <summary>
    /// Metric summary: one row per metric.
    /// </summary>
    public class MetricSummaryReport : ExpertEstimationReport
    {
        public MetricSummaryReport(MetricSummaryReportModel reportModel)
            : base(reportModel)
        {
            // Wrapping the model in an array gives the report exactly one data record.
            DataSource = new[] { reportModel };
            // Columns tagged Quantity take the quantity formatter; the name and description
            // columns carry no format.
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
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
