/*
 * Supplies the help entry for the value grid column of the advanced deferred income page,
 * combining its text with target, element kind and area through properties computed on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredIncome
{
    /// <summary>
    /// Shares element type, area and title format with the description and
    /// percentage-of-contract-value column items; Content, Target and the omitted sibling in the
    /// related list are what change.
    /// </summary>
    public class CashFlowScenarioOptionsAdvancedDeferredIncomeValueSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredIncomeValue;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeValue;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Each read yields a new seven-item list naming the window, the page and the other five
        /// income columns.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{ SavvyHelpTarget.CashFlowScenarioOptionsWindow, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDate, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDescription, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethod, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValue }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
