/*
 * Groups the nullable colours used to format cells and elements in the matrix, cost schedule, cost
 * estimate, take-off, metric calculation and resource calculation grids, along with general good
 * and bad cell colours. Every member is a plain auto-property exposed through
 * IFormattingProperties, so a null value simply means that no colour has been set for that case.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Formatting;

/// <summary>
/// This model encapsulates all of the color properties for cell and element formatting.
/// They are null by default.  They only return a color when they are populated and not null.
/// </summary>
public class FormattingModel : IFormattingProperties
{
    // Matrix colours
    public Color? ParentHighlight { get; set; }

    public Color? ChildHighlight { get; set; }

    public Color? SumHighlight { get; set; }

    public Color? CostScheduleFormulaHighlight { get; set; }

    /// <summary>
    /// Foreground colours for the cost schedule item states follow: unfinished, check, finished and
    /// quoted.
    /// </summary>
    public Color? CostScheduleStateUnfinishedForeground { get; set; }

    public Color? CostScheduleStateCheckForeground { get; set; }

    public Color? CostScheduleStateFinishedForeground { get; set; }

    public Color? CostScheduleStateIsQuotedForeground { get; set; }

    /// <summary>
    /// Provisional and standard item foregrounds separate the two item kinds in the cost schedule.
    /// </summary>
    public Color? CostScheduleProvisionalItemForeground { get; set; }

    public Color? CostScheduleStandardItemForeground { get; set; }

    // Cost Estimate colours

    public Color? CostEstimateFormulaHighlight { get; set; }

    public Color? CostEstimateDefineHighlight { get; set; }

    public Color? CostEstimateSummationHighlight { get; set; }

    /// <summary>
    /// There is one foreground per resource type: labour, material, plant, subcontract, other and
    /// group.
    /// </summary>
    public Color? CostEstimateLabourResourceTypeForeground { get; set; }

    public Color? CostEstimateMaterialResourceTypeForeground { get; set; }

    public Color? CostEstimatePlantResourceTypeForeground { get; set; }

    public Color? CostEstimateSubcontractResourceTypeForeground { get; set; }

    public Color? CostEstimateOtherResourceTypeForeground { get; set; }

    public Color? CostEstimateGroupResourceTypeForeground { get; set; }

    /// <summary>
    /// Resource state foregrounds cover plugged and unplugged, confirmed, and the unfinished, check
    /// and finished states.
    /// </summary>
    public Color? ResourceStatePluggedForeground { get; set; }

    public Color? ResourceStateUnpluggedForeground { get; set; }

    public Color? ResourceStateConfirmedForeground { get; set; }

    public Color? ResourceStateUnfinishedForeground { get; set; }

    public Color? ResourceStateCheckForeground { get; set; }

    public Color? ResourceStateFinishedForeground { get; set; }

    /// <summary>
    /// Positive and negative value foregrounds are held separately for the project summary and for
    /// project messages.
    /// </summary>
    public Color? ProjectSummaryPositiveValueForeground { get; set; }

    public Color? ProjectSummaryNegativeValueForeground { get; set; }

    public Color? ProjectMessagesPositiveValueForeground { get; set; }

    public Color? ProjectMessagesNegativeValueForeground { get; set; }

    public Color? FocusedBySelectedFormulaForeground { get; set; }

    /// <summary>
    /// There are four spread allocation percentage colours: above hundred, hundred, positive and
    /// negative.
    /// </summary>
    public Color? SpreadAllocationPercentageAboveHundredForeground { get; set; }

    public Color? SpreadAllocationPercentageHundredForeground { get; set; }

    public Color? SpreadAllocationPercentagePositiveForeground { get; set; }

    public Color? SpreadAllocationPercentageNegativeForeground { get; set; }

    // TakeOff colours
    
    public Color? TakeOffFormulaHighlight { get; set; }

    /// <summary>
    /// Take-off, metric calculation and resource calculation each pair a formula highlight with a
    /// summation highlight.
    /// </summary>
    public Color? TakeOffSummationHighlight { get; set; }

    // Metric Calculation colours
    public Color? MetricCalculationFormulaHighlight { get; set; }

    public Color? MetricCalculationSummationHighlight { get; set; }

    // Resource Calculation colours
    public Color? ResourceCalculationFormulaHighlight { get; set; }

    public Color? ResourceCalculationSummationHighlight { get; set; }

    // Cell formatting
    public Color? CellBadBackground { get; set; }

    /// <summary>
    /// Bad and good cells each carry both a background and a foreground, so both halves can be set
    /// to keep text readable.
    /// </summary>
    public Color? CellBadForeground { get; set; }

    public Color? CellGoodBackground { get; set; }

    public Color? CellGoodForeground { get; set; }

    /// <summary>
    /// The three rate-only foregrounds mirror the check, finished and unfinished states used
    /// elsewhere.
    /// </summary>
    public Color? CheckRateOnlyForeground { get; set; }

    public Color? FinishedRateOnlyForeground { get; set; }

    public Color? UnfinishedRateOnlyForeground { get; set; }
}
