/*
 * Describes the date grid column of the advanced deferred income page for the help system,
 * reporting it as a GridColumn in the cash flow scenario options area.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredIncome
{
    public class CashFlowScenarioOptionsAdvancedDeferredIncomeDateSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text is read from the shared descriptions holder on every access rather than stored
        /// on the instance.
        /// </summary>
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredIncomeDate;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDate;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists the window, the page itself and the page's other columns but not the date column,
        /// so the item does not point to itself.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.CashFlowScenarioOptionsWindow,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDescription,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeValue,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethod,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValue,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValue,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
