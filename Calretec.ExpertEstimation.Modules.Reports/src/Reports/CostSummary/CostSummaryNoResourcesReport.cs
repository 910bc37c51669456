/*
 * Produces the cost summary without resource type totals. It adds one band of schedule items
 * showing line, item, description, unit, quantity, estimated rate and estimated total. The band is
 * added in an AddDynamicContent callback over a one-record data source.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostSummary;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CostSummary
{
    /// <summary>
    /// Cost summary without the resource type totals: one row per schedule item.
    /// </summary>
    public class CostSummaryNoResourcesReport : ExpertEstimationReport
    {
        public CostSummaryNoResourcesReport(CostSummaryReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // The table is built inside this callback, not in the constructor body, using the
            // width and formatters captured above.
            AddDynamicContent(() =>
            {
                // Rate and Total read the stored EstimatedRate and EstimatedTotal; nothing here
                // multiplies quantity by rate.
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Rate", "EstimatedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "EstimatedTotal", ReportColumnFormat.Total));
            });
        }
    }
}
