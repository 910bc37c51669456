/*
 * Holds one item line under a subcontractor in the per-subcontractor details report. Quantity and
 * EstimatedQuantity sit beside optional override values, QuotedRate is held as a string, and
 * ResourceStateDisplay is a string kept alongside the ResourceState value. The independent and
 * cost estimate figures follow the same layout as the item-grouped subcontractor model, and
 * IndentLevel with IsHeading let a row be laid out as a nested heading.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsReportItemModel : IFormatReportItems
{
    public int LineNumber { get; set; }
    public string ItemNumber { get; set; }
    public string Description { get; set; }
    public string RateSourceSubcontractorName { get; set; }
    public decimal Quantity { get; set; }
    public decimal? OverrideQuantity { get; set; }
    public decimal? EstimatedQuantity { get; set; }
    public decimal? OverrideEstimatedQuantity { get; set; }
    public string QuotedRate { get; set; }
    public string ResourceStateDisplay { get; set; }
    public decimal? QuotedTotal { get; set; }
    public decimal? IndependentCostEstimatePercentage { get; set; }
    public decimal? IndependentCostEstimateValue { get; set; }
    public decimal? QuotedTotalIncludingIndependentValue { get; set; }
    public decimal? CostEstimateLabourTotal { get; set; }
    public decimal? CostEstimateMaterialTotal { get; set; }
    public decimal? CostEstimatePlantTotal { get; set; }
    public decimal? CostEstimateSubcontractTotal { get; set; }
    public decimal? CostEstimateOtherTotal { get; set; }
    public decimal? CostEstimateValue { get; set; }
    public decimal SubcontractorTotal { get; set; }
    public CostEstimateLineReportModel[] CostEstimateItems { get; set; }
    public CostEstimateCalculationMode CostEstimateMode { get; set; }
    public decimal EffectiveFactor { get; set; }
    public string Comments { get; set; }
    public BaseResourceState ResourceState { get; set; }
    /// <summary>
    /// IndentLevel is nullable, so a row can carry no indent value at all, which is distinct from a
    /// level of 0.
    /// </summary>
    public int? IndentLevel { get; set; }
    public bool IsHeading { get; set; }
    public bool IsExcluded { get; set; }
    /// <summary>
    /// Formatting is fixed to plain text with no highlight; only IsExcluded varies per row.
    /// </summary>
    public bool IsBold => false;
    public bool IsItalics => false;
    public bool IsUnderlined => false;
    public Color? Highlight => null;
}
