/*
 * Groups one comparison for the per-subcontractor details report, each subcontractor then holding
 * its own item rows.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsReportComparisonModel
{
    public string Name { get; set; }
    public string Description { get; set; }
    public SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel[] Subcontractors { get; set; }
}
