/*
 * Root of the per-subcontractor details report, adding its comparisons array to the
 * ExpertEstimationReportModel base.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsReportModel : ExpertEstimationReportModel
{
    public SubcontractorComparisonSubcontractorDetailsReportComparisonModel[] Comparisons { get; set; }
}
