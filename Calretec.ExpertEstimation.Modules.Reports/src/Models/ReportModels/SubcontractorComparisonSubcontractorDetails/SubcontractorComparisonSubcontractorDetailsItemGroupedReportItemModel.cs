/*
 * One item row in the item-grouped layout: line number, item number, description, a required
 * Quantity and optional EstimatedQuantity, followed by the figures each subcontractor gives for
 * that item.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel
{
    public int LineNumber { get; set; }
    public string ItemNumber { get; set; }
    public string Description { get; set; }
    public decimal Quantity { get; set; }
    public decimal? EstimatedQuantity { get; set; }
    public SubcontractorComparisonSubcontractorDetailsItemGroupedReportModelSubcontractorModel[] Subcontractors { get; set; }
}
