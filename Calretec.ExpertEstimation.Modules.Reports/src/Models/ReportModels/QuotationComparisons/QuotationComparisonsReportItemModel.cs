/*
 * One summary row of the quotation comparisons report. The selected quoter's name, total and
 * status arrive as formatted text, while the resource count and the percent difference stay
 * numeric; the percent difference is nullable, so a row can have none.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisons
{
    public class QuotationComparisonsReportItemModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal ResourceCount { get; set; }
        public string SelectedQuoterName { get; set; }
        public string SelectedQuoterTotal { get; set; }
        public string SelectedQuoterStatus { get; set; }
        public decimal? PercentDifference { get; set; }
        public string QuotationStatus { get; set; }
    }
}
