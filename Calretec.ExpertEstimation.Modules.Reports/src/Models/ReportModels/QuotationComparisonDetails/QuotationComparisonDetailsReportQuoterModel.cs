/*
 * Describes one quoter row of a comparison details report. Every figure, including the totals, the
 * percent difference and the status, is held as text already formatted for display, while the rank
 * and the selection flag stay typed.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonDetails
{
    public class QuotationComparisonDetailsReportQuoterModel
    {
        public bool IsSelected { get; set; }
        public int Rank { get; set; }
        public string QuoterName { get; set; }
        public string Notes { get; set; }
        public string CalculatedTotal { get; set; }
        public string IndependentCostEstimateTotal { get; set; }
        public string QuoteTotal { get; set; }
        public string PercentDifference { get; set; }
        public string Status { get; set; }
    }
}
