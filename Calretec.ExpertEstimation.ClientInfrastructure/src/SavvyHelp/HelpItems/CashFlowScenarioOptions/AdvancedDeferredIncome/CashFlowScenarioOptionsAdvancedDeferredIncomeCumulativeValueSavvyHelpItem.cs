/*
 * Describes the cumulative-value grid column of the advanced deferred income page as a help item,
 * shaped like the sibling column items. Its text comes from the shared descriptions holder, its
 * title is composed, and its related list holds the window, the page and the other columns.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredIncome
{
    public class CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValueSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredIncomeCumulativeValue;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValue;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        /// <summary>
        /// The title reads as the target description, then the element type description, followed
        /// by a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// The window leads the list, and Select and ToList keep this order when wrapping each
        /// target.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.CashFlowScenarioOptionsWindow,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDate,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDescription,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeValue,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethod,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValue,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
