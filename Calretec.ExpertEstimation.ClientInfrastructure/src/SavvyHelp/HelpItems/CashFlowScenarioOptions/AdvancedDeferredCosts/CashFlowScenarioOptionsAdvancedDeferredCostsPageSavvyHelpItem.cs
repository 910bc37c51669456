/*
 * Supplies the help entry for the advanced deferred costs page itself, marking it with the Page
 * element type rather than GridColumn, so its generated title ends with the page type's
 * description.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredCosts
{
    public class CashFlowScenarioOptionsAdvancedDeferredCostsPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredCostsPage;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// The title reads as the page target's description, a space, the Page element type's
        /// description and a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Lists the window and the four grid columns, leaving out the page's own target; the list
        /// is rebuilt on every read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{ SavvyHelpTarget.CashFlowScenarioOptionsWindow, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDate, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDescription, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsCumulativeValue }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
