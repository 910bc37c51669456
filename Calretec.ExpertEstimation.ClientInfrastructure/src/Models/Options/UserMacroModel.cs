/*
 * Abstract base for user macros: the key combination that triggers a macro, and one flag per sheet
 * or estimate kind saying whether the macro is offered there. Subclasses such as the text-insert
 * macro add what the macro does.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    public abstract class UserMacroModel
    {
        public KeyCombinationModel KeyCombination { get; set; }
        /// <summary>
        /// Each availability flag is stored on its own; nothing here requires any of them to be
        /// true.
        /// </summary>
        public bool AvailableToDirectCostSchedule { get; set; }
        public bool AvailableToOverheadCostSchedule { get; set; }
        public bool AvailableToDirectCostEstimate { get; set; }
        public bool AvailableToOverheadCostEstimate { get; set; }
        public bool AvailableToGroupResourceCostEstimate { get; set; }
        public bool AvailableToSubcontractorComparisonCostEstimate { get; set; }
        public bool AvailableToMatrixItemCostEstimateTemplate { get; set; }
        public bool AvailableToMatrixItemCostEstimate { get; set; }
        public bool AvailableToTakeOffCalculationSheet { get; set; }
        public bool AvailableToResourceCalculationSheet { get; set; }
    }
}
