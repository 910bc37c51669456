/*
 * Groups one named comparison, with its description and status, and the array of subcontractor
 * rows compared within it.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonDetails;

public class SubcontractorComparisonDetailsReportComparisonModel
{
    public string Name { get; set; }
    public string Description { get; set; }
    public string Status { get; set; }
    public SubcontractorComparisonDetailsReportSubcontractorModel[] Subcontractors { get; set; }
}
