/*
 * A WPF command used as a macro, with a description, grouping and assigned keyboard shortcut, plus
 * one availability flag for each kind of editor window.
 */
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;

namespace Calretec.ExpertEstimation.Client.Features.Macros
{
    public interface IAmAMacro : ICommand
    {
        string Description { get; }
        IKeyboardShortcut AssignedShortcut { get; }
        void AssignShortcutKey(IKeyboardShortcut shortcut);
        string Grouping { get; }
        /// <summary>
        /// Adding a new kind of window means adding another flag here, and every implementation
        /// must then supply it.
        /// </summary>
        bool AvailableToDirectCostSchedule { get; }
        bool AvailableToOverheadCostSchedule { get; }
        bool AvailableToDirectCostEstimate { get; }
        bool AvailableToOverheadCostEstimate { get; }
        bool AvailableToGroupResourceCostEstimate { get; }
        bool AvailableToSubcontractorComparisonCostEstimate { get; }
        bool AvailableToQuotationComparisonCostEstimate { get; }
        bool AvailableToMatrixItemCostEstimate { get; }
        bool AvailableToTakeOffCalculationSheet { get; }
        bool AvailableToResourceCalculationSheet { get; }
    }
}
