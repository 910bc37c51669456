/*
 * One row of the comparisons summary: comparison name and description, the chosen subcontractor's
 * name, the quoted, self-performing, independent estimate and overall totals, a rank, a percent
 * difference and a status.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisons;

public class SubcontractorComparisonsReportItemModel
{
    public string Name { get; set; }
    public string Description { get; set; }
    public string SelectedSubcontractorName { get; set; }
    public decimal? QuotedTotal { get; set; }
    public decimal? SelfPerformingTotal { get; set; }
    public decimal? IndependentCostEstimateTotal { get; set; }
    public decimal? Total { get; set; }
    public int Rank { get; set; }
    public decimal PercentDifference { get; set; }
    public string Status { get; set; }
}
