/*
 * Supplies the help entry for the advanced deferred income page as a whole, typed as a Page
 * element so its title uses the page type's description instead of the grid column one.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredIncome
{
    public class CashFlowScenarioOptionsAdvancedDeferredIncomePageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredIncomePage;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Rebuilds on each read a seven-item list: the window followed by the date, description,
        /// calculation method, value, percentage of contract value and cumulative value columns, in
        /// that order; the page's own target is not included.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{ SavvyHelpTarget.CashFlowScenarioOptionsWindow, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDate, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDescription, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethod, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValue }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
