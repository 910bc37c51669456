/*
 * Describes the calculation-method grid column on the advanced deferred income page as an
 * ISavvyHelpItem. Every getter returns a fixed choice: the title is built from the target and
 * element type, and the related list links the window, the page and the page's other columns.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredIncome
{
    public class CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethodSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredIncomeCalculationMethod;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethod;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        /// <summary>
        /// Recomputed on every read, the pattern gives the target's description, a space, the
        /// element type's description and a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Each read builds a fresh list, so changes a caller makes do not carry over, and the
        /// item's own column is left out.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.CashFlowScenarioOptionsWindow,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDate,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeValue,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDescription,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValue,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValue,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
