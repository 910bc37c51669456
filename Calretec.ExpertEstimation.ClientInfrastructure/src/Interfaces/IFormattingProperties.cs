/*
 * Exposes nullable WPF colours per context: highlights for parent, child and sum rows; a formula
 * highlight for cost schedules; formula, define and summation highlights for cost estimates; and
 * formula and summation highlights for take-offs, metric calculations and resource calculations.
 * Every member is get-only and nullable, so an implementer may return null where no colour
 * applies.
 */
using System.Windows.Media;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// Exposes the various model highlights for various contexts
    /// </summary>
    public interface IFormattingProperties
    {
        Color? ParentHighlight { get; }
        Color? ChildHighlight { get; }
        Color? SumHighlight { get; }
        Color? CostScheduleFormulaHighlight { get; }
        Color? CostEstimateFormulaHighlight { get; }
        Color? CostEstimateDefineHighlight { get; }
        Color? CostEstimateSummationHighlight { get; }
        /// <summary>
        /// Five foregrounds follow, one each for the labour, material, plant, subcontract and other
        /// resource types.
        /// </summary>
        Color? CostEstimateLabourResourceTypeForeground { get; }
        Color? CostEstimateMaterialResourceTypeForeground { get; }
        Color? CostEstimatePlantResourceTypeForeground { get; }
        Color? CostEstimateSubcontractResourceTypeForeground { get; }
        Color? CostEstimateOtherResourceTypeForeground { get; }
        Color? TakeOffFormulaHighlight { get; }
        Color? TakeOffSummationHighlight { get; }
        Color? MetricCalculationFormulaHighlight { get; }
        Color? MetricCalculationSummationHighlight { get; }
        Color? ResourceCalculationFormulaHighlight { get; }
        Color? ResourceCalculationSummationHighlight { get; }
    }
}
