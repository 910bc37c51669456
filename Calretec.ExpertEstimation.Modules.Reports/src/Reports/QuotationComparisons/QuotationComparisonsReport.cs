/*
 * Prints one table of quotation comparisons with eight columns, running from resource count to
 * quoter status and percent difference. The model is bound as the single record, and the band is
 * added by a lambda passed to AddDynamicContent, which runs when the base class calls it.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisons
{
    /// <summary>
    /// Quotation comparisons: one row per comparison with its selected quoter.
    /// </summary>
    public class QuotationComparisonsReport : ExpertEstimationReport
    {
        public QuotationComparisonsReport(QuotationComparisonsReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // The lambda captures the width and formatters, so the values computed at construction
            // time are used.
            AddDynamicContent(() =>
            {
                // Only Resources and % Difference carry a format. Quoted Total has none, so it is
                // shown without the total formatter.
                PlainReportLayout.AddTableBand(this, "Comparisons", width, formatters,
                    new ReportColumn("Name", "Name"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Resources", "ResourceCount", ReportColumnFormat.Quantity),
                    new ReportColumn("Selected Quoter", "SelectedQuoterName"),
                    new ReportColumn("Quoted Total", "SelectedQuoterTotal"),
                    new ReportColumn("Quoter Status", "SelectedQuoterStatus"),
                    new ReportColumn("% Difference", "PercentDifference", ReportColumnFormat.Percentage),
                    new ReportColumn("Status", "QuotationStatus"));
            });
        }
    }
}
