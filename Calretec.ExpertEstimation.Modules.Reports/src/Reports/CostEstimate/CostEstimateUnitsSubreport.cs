/*
 * Lays out, as a subreport, the unit summaries of a schedule item in three columns. The band is
 * built in the constructor, and the caller supplies the data source.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate
{
    /// <summary>
    /// The unit summaries of one schedule item; the caller binds it to that item.
    /// </summary>
    public class CostEstimateUnitsSubreport : SubReportBase
    {
        public CostEstimateUnitsSubreport(CostEstimatesReportModel reportModel)
            : base(reportModel)
        {
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // Quantity and Per both use the quantity format, so they print with the same number
            // formatting.
            PlainReportLayout.AddTableBand(this, "UnitSummaries", width, formatters,
                new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Per", "Per", ReportColumnFormat.Quantity));
        }
    }
}
