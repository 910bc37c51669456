/*
 * Lays out the user defined column report as one table bound to the model's Results member. The
 * table shows each value, five cost category totals, cost and sell totals each followed by its
 * percentage, and an item count.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.UserColumns
{
    /// <summary>
    /// User defined column report: one row per value of the column, with the totals of the items
    /// holding it.
    /// </summary>
    public class UserDefinedColumnReport : ExpertEstimationReport
    {
        public UserDefinedColumnReport(UserDefinedColumnsReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            // These formatters are chosen by each column's format tag. A Total column uses the
            // total formatter, and a Percentage column uses the percentage formatter.
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // For example, a page 850 wide with margins of 100 on each side gives a table width of
            // 650.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Value is the only column with no format tag. The money columns are tagged Total,
                // the two shares are tagged Percentage, and ItemCount is tagged Quantity, so it
                // follows quantity rounding.
                PlainReportLayout.AddTableBand(this, "Results", width, formatters,
                    new ReportColumn("Value", "Value"),
                    new ReportColumn("Labour", "Labour", ReportColumnFormat.Total),
                    new ReportColumn("Material", "Material", ReportColumnFormat.Total),
                    new ReportColumn("Plant", "Plant", ReportColumnFormat.Total),
                    new ReportColumn("Subcontract", "Subcontract", ReportColumnFormat.Total),
                    new ReportColumn("Other", "Other", ReportColumnFormat.Total),
                    new ReportColumn("Cost Total", "CostTotal", ReportColumnFormat.Total),
                    new ReportColumn("% of Cost", "PercentOfCost", ReportColumnFormat.Percentage),
                    new ReportColumn("Sell Total", "SellTotal", ReportColumnFormat.Total),
                    new ReportColumn("% of Sell", "PercentOfSell", ReportColumnFormat.Percentage),
                    new ReportColumn("Items", "ItemCount", ReportColumnFormat.Quantity));
            });
        }
    }
}
