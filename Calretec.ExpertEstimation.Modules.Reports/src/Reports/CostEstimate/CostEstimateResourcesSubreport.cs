/*
 * Lays out, as a subreport, the resources a schedule item uses: type, name, usage, unit, rate and
 * total. The band is added directly in the constructor and no DataSource is set, so the rows come
 * from whatever the caller assigns.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate
{
    /// <summary>
    /// The resources used by one schedule item; the caller binds it to that item.
    /// </summary>
    public class CostEstimateResourcesSubreport : SubReportBase
    {
        public CostEstimateResourcesSubreport(CostEstimatesReportModel reportModel)
            : base(reportModel)
        {
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // Usage is formatted with the quantity formatter, not the rate one.
            PlainReportLayout.AddTableBand(this, "ResourceList", width, formatters,
                new ReportColumn("Type", "ResourceType"),
                    new ReportColumn("Resource", "Name"),
                    new ReportColumn("Usage", "Usage", ReportColumnFormat.Quantity),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Rate", "Rate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "Total", ReportColumnFormat.Total));
        }
    }
}
