/*
 * Holds one subcontractor's section in the per-subcontractor details report: its item lines,
 * independent cost estimate totals per resource kind and overall with their lines and calculation
 * mode, section totals, and comments. Selection and exclusion are reported through two separate
 * labels, so both can appear for the same subcontractor.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel : IFormatReportItems
{
    public string Name { get; set; }
    public string Description { get; set; }
    public decimal? Total { get; set; }
    /// <summary>
    /// Unlike the item-grouped model, this label ignores IsExcluded: a subcontractor that is both
    /// selected and excluded shows "Selected" here and "Excluded" in ExcludedText.
    /// </summary>
    public string SelectedText => IsSelectedSubcontractor ? "Selected" : string.Empty;
    public bool IsSelectedSubcontractor { get; set; }
    public SubcontractorComparisonSubcontractorDetailsReportItemModel[] Items { get; set; }
    public decimal? IndependentCostEstimateLabourTotal { get; set; }
    public decimal? IndependentCostEstimateMaterialTotal { get; set; }
    public decimal? IndependentCostEstimatePlantTotal { get; set; }
    public decimal? IndependentCostEstimateSubcontractTotal { get; set; }
    public decimal? IndependentCostEstimateOtherTotal { get; set; }
    public decimal? IndependentCostEstimateTotal { get; set; }
    public CostEstimateLineReportModel[] IndependentCostEstimateItems { get; set; }
    public decimal TotalCostEstimateValue { get; set; }
    public decimal TotalSubcontractor { get; set; }
    public decimal? TotalIndependentCostEstimatePercentage { get; set; }
    public decimal TotalIndependentCostEstimate { get; set; }
    public decimal TotalQuotedTotalIncludingIndependentValue { get; set; }
    public CostEstimateCalculationMode IndependentCostEstimateMode { get; set; }
    public string Comments { get; set; }
    public bool IsExcluded { get; set; }
    /// <summary>
    /// Gives "Excluded" only when IsExcluded is true and an empty string otherwise, so the cell
    /// stays blank.
    /// </summary>
    public string ExcludedText => IsExcluded ? "Excluded" : string.Empty;
    public bool IsBold => false;
    public bool IsItalics => false;
    public bool IsUnderlined => false;
    public Color? Highlight => null;
}
