/*
 * Root of the comparisons summary report, adding the row array to the ExpertEstimationReportModel
 * base.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisons;

public class SubcontractorComparisonsReportModel : ExpertEstimationReportModel
{
    public SubcontractorComparisonsReportItemModel[] Items { get; set; }
}
