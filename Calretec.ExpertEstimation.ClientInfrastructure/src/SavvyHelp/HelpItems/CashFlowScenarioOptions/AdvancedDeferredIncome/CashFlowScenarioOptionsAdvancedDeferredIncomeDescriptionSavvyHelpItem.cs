/*
 * Supplies the help entry for the description grid column of the advanced deferred income page,
 * exposing text, target, element kind and area as properties computed on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredIncome
{
    public class CashFlowScenarioOptionsAdvancedDeferredIncomeDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredIncomeDescription;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDescription;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// Combines the target's description and the element type's description with a space and
        /// appends a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Returns a new seven-item list each read: window, page and the other five income columns,
        /// including calculation method and percentage of contract value, with this column omitted.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{ SavvyHelpTarget.CashFlowScenarioOptionsWindow, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDate, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethod, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValue }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
