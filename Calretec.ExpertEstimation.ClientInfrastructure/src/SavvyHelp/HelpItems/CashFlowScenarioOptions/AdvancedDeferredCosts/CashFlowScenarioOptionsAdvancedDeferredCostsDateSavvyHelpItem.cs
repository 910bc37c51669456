/*
 * Supplies the help entry for the date grid column of the advanced deferred costs page, giving its
 * text, target, element kind and area through expression-bodied properties that recompute on every
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredCosts
{
    public class CashFlowScenarioOptionsAdvancedDeferredCostsDateSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredCostsDate;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDate;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// Formats as the target's description, a space, the element type's description and a
        /// colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// A new list is built per read, so changes to one result never reach the next; this column
        /// is the one sibling left out.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{ SavvyHelpTarget.CashFlowScenarioOptionsWindow, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDescription, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsCumulativeValue }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
