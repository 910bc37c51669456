/*
 * Sub-report that prints one subcontractor's independent cost estimate lines with quantity,
 * resource, unit, rate and total. Its base receives the report information model, while its rows
 * come from the subcontractor passed alongside.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetails
{
    /// <summary>
    /// The independent cost estimate lines of one subcontractor.
    /// </summary>
    public class CostEstimateSubReport : SubReportBase
    {
        public CostEstimateSubReport(SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel subcontractor, ReportInfoModel reportInformation)
            : base(reportInformation)
        {
            // The subcontractor alone is the record, and the table reads its
            // IndependentCostEstimateItems.
            DataSource = new[] { subcontractor };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // Built in the constructor with no deferred callback. Quantity, Rate and Total are the
            // only formatted columns.
            PlainReportLayout.AddTableBand(this, "IndependentCostEstimateItems", width, formatters,
                new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Name", "Name"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Resource", "ResourceName"),
                    new ReportColumn("Unit", "ResourceUnit"),
                    new ReportColumn("Rate", "ResourceRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "Total", ReportColumnFormat.Total));
        }
    }
}
