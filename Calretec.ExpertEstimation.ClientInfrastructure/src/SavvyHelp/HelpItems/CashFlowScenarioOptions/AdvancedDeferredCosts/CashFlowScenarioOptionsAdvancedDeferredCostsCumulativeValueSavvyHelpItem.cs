/*
 * Supplies the help entry for the cumulative-value grid column of the advanced deferred costs
 * page: its text, target, element kind and area. Each member is an expression-bodied property, so
 * nothing is stored and every read recomputes the value.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredCosts
{
    public class CashFlowScenarioOptionsAdvancedDeferredCostsCumulativeValueSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredCostsCumulativeValue;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsCumulativeValue;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Each read builds a new five-item list that names the window, the page and the sibling
        /// columns but not this column, keeping the listed order.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{ SavvyHelpTarget.CashFlowScenarioOptionsWindow, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDate, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDescription, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsValue }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

    }
}
