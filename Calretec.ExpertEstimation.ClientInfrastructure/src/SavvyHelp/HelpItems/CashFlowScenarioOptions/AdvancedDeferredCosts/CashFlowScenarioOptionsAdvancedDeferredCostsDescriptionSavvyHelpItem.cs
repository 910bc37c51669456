/*
 * Supplies the help entry for the description grid column of the advanced deferred costs page;
 * like its sibling items it stores nothing and derives each property on read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredCosts
{
    /// <summary>
    /// Differs from the date and cumulative-value column items in Content, Target and which sibling
    /// the related list omits; element type, area and title format match.
    /// </summary>
    public class CashFlowScenarioOptionsAdvancedDeferredCostsDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredCostsDescription;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDescription;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        /// <summary>
        /// Five related targets come back in a new list each time: window, page, date, value and
        /// cumulative value.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{ SavvyHelpTarget.CashFlowScenarioOptionsWindow, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDate, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsValue, SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsCumulativeValue }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
