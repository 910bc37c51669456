/*
 * One risk or opportunity line for its report: a line number and a comment, nullable amounts for
 * labour, plant, material, subcontract and other, and a nullable likelihood percentage and total.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.RiskAndOpportunities
{
    public class RiskAndOpportunitiesReportItemModel
    {
        public int LineNumber { get; set; }
        public string Comment { get; set; }
        public decimal? Labour { get; set; }
        public decimal? Plant { get; set; }
        public decimal? Material { get; set; }
        public decimal? Subcontract { get; set; }
        public decimal? Other { get; set; }
        public decimal? PercentageLikely { get; set; }
        public decimal? Total { get; set; }
    }
}
