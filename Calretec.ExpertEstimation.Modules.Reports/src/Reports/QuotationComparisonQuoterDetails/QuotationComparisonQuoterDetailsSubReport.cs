/*
 * Sub-report that lays out one table of quoters with a rank and three total columns. It sets no
 * data source itself, so whatever embeds it must bind the rows before it prints.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonQuoterDetails
{
    /// <summary>
    /// The quotes of one quotation comparison; the caller binds it to the quotes.
    /// </summary>
    public class QuotationComparisonQuoterDetailsSubReport : SubReportBase
    {
        public QuotationComparisonQuoterDetailsSubReport(QuotationComparisonsQuoteDetailsReportModel reportModel)
            : base(reportModel)
        {
            // The formatters come from the sub-report base and are handed to the layout helper
            // together with the width.
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // A null is passed where the other reports pass a data member string. The three money
            // columns use the total format, and Rank is printed as plain text.
            PlainReportLayout.AddTableBand(this, null, width, formatters,
                new ReportColumn("Quoter", "Name"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Rank", "Rank"),
                    new ReportColumn("Total", "CalculatedTotal", ReportColumnFormat.Total),
                    new ReportColumn("Independent Estimate", "IndependentCostEstimateValue", ReportColumnFormat.Total),
                    new ReportColumn("Total inc. Independent", "TotalIncludingIndependentCostEstimate", ReportColumnFormat.Total));
        }
    }
}
