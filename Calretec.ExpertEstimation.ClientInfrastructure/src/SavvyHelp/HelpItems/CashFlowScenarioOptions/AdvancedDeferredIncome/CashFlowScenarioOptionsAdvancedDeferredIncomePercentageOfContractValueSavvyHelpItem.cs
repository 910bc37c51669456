/*
 * Supplies the help entry for the percentage-of-contract-value grid column on the advanced
 * deferred income page; each property is expression-bodied, so no state is kept between reads.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredIncome
{
    public class CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValueSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredIncomePercentageOfContractValue;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValue;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// Produces the target's description, a space, then the grid column type's description and
        /// a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Seven targets are returned in a fresh list, window and page first, then the remaining
        /// income columns; this column's own target is omitted, and callers may change the list
        /// without affecting other reads.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{ SavvyHelpTarget.CashFlowScenarioOptionsWindow, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDate, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeDescription, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethod, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValue }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
