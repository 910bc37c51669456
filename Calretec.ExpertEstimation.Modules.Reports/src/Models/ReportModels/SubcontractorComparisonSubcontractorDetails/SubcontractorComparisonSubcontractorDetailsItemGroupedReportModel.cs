/*
 * Root of the item-grouped subcontractor details report, adding the comparisons array to the
 * shared ExpertEstimationReportModel fields.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsItemGroupedReportModel : ExpertEstimationReportModel
{
    public SubcontractorComparisonSubcontractorDetailsItemGroupedReportComparisonModel[] Comparisons { get; set; }
}
