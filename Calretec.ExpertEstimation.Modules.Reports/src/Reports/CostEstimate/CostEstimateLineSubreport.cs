/*
 * Lays out the cost estimate lines of a schedule item as a subreport built from report information
 * only, not from a report model. Its single band is added in the constructor. Where the other
 * reports pass a string such as "Items", this one passes null. The caller supplies the rows by
 * setting DataSource.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate
{
    /// <summary>
    /// The cost estimate lines of one schedule item; the caller binds it to the lines.
    /// </summary>
    public class CostEstimateLineSubreport : SubReportBase
    {
        public CostEstimateLineSubreport(ReportInfoModel reportInformation)
            : base(reportInformation)
        {
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // There are nine columns: the line's number, name, formula and quantity, then the
            // resource name, description, unit and rate, then the line total.
            PlainReportLayout.AddTableBand(this, null, width, formatters,
                new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Name", "Name"),
                    new ReportColumn("Formula", "Formula"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Resource", "ResourceName"),
                    new ReportColumn("Description", "ResourceDescription"),
                    new ReportColumn("Unit", "ResourceUnit"),
                    new ReportColumn("Rate", "ResourceRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "Total", ReportColumnFormat.Total));
        }
    }
}
