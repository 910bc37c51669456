/*
 * Report-level root for comparison details, adding the array of comparisons to the
 * ExpertEstimationReportModel base.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonDetails;

public class SubcontractorComparisonDetailsReportModel : ExpertEstimationReportModel
{
    public SubcontractorComparisonDetailsReportComparisonModel[] Comparisons { get; set; }
}
