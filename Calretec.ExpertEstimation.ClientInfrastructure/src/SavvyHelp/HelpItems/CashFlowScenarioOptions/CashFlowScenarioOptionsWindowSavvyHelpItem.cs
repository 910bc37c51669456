/*
 * Describes the help entry for the cash flow scenario options window. It returns fixed content,
 * target, element type and area, builds a title from the target and element type descriptions, and
 * links to five of the window's pages.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions
{
    public class CashFlowScenarioOptionsWindowSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.Window;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsWindow;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        /// <summary>
        /// Rebuilt on every read with the pattern "{0} {1}:", so descriptions "A" and "B" give "A
        /// B:".
        /// </summary>
        public string Title => StringExtensions.FormatWith("{0} {1}:", Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Each read builds a fresh list in the initializer's order, so a caller can change it
        /// without affecting later reads; the window target itself is not listed.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.CashFlowScenarioOptionsCalendarPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                SavvyHelpTarget.CashFlowScenarioOptionsIncomePage,
                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage
            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
