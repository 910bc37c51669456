/*
 * Holds one subcontractor's figures for a single item in the item-grouped details report:
 * effective and estimated quantities, quoted rate and total, independent estimate percentage and
 * value, cost estimate totals per resource kind with their lines and calculation mode, the
 * effective factor and the subcontractor total. SelectedText derives a status label from two
 * flags, and the IFormatReportItems formatting members are fixed except IsExcluded.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;

public class SubcontractorComparisonSubcontractorDetailsItemGroupedReportModelSubcontractorModel : IFormatReportItems
{
    public string Name { get; set; }
    public string Description { get; set; }
    public bool IsSelectedSubcontractor { get; set; }
    /// <summary>
    /// Exclusion wins over selection: with IsExcluded and IsSelectedSubcontractor both true the
    /// label is "Excluded"; selected but not excluded gives "Selected"; neither gives an empty
    /// string.
    /// </summary>
    public string SelectedText => IsExcluded ? "Excluded" : IsSelectedSubcontractor ? "Selected" : string.Empty;
    public string RateSourceSubcontractorName { get; set; }
    public decimal EffectiveQty { get; set; }
    public decimal? EffectiveEstQty { get; set; }
    public decimal? QuotedRate { get; set; }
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
    public decimal? EstimatedQuantity { get; set; }
    public string Comments { get; set; }
    public BaseResourceState ResourceState { get; set; }
    public bool IsExcluded { get; set; }
    public bool IsBold => false;
    public bool IsItalics => false;
    public bool IsUnderlined => false;
    public Color? Highlight => null;
}
