/*
 * Groups one comparison for the item-grouped details report, with each item row carrying its own
 * subcontractor figures.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsItemGroupedReportComparisonModel
{
    public string Name { get; set; }
    public string Description { get; set; }
    public SubcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel[] Items { get; set; }
}
