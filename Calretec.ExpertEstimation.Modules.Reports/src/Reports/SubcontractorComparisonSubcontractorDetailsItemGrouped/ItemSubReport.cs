/*
 * Sub-report that prints, for one item, its subcontractors with selection text, quoted rate and
 * total, and the independent estimate. The whole report model goes to the base, while the item is
 * the only record the table reads from.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetailsItemGrouped
{
    /// <summary>
    /// The subcontractors quoting one item of an item grouped subcontractor details report.
    /// </summary>
    public class ItemSubReport : SubReportBase
    {
        public ItemSubReport(SubcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel item, SubcontractorComparisonSubcontractorDetailsItemGroupedReportModel reportModel)
            : base(reportModel)
        {
            // Binding the item rather than the report model means the Subcontractors rows are
            // those of this item only.
            DataSource = new[] { item };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // QuotedRate takes the rate format and both totals the total format; SelectedText
            // prints as given.
            PlainReportLayout.AddTableBand(this, "Subcontractors", width, formatters,
                new ReportColumn("Subcontractor", "Name"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Selected", "SelectedText"),
                    new ReportColumn("Rate", "QuotedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "QuotedTotal", ReportColumnFormat.Total),
                    new ReportColumn("Independent Estimate", "IndependentCostEstimateValue", ReportColumnFormat.Total));
        }
    }
}
