/*
 * Describes the help entry for the income page of the cash flow scenario options. It returns fixed
 * content, target, page element type and area, a title ending in a colon, and links to the window
 * and five other option pages.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.Income
{
    public class CashFlowScenarioOptionsIncomePageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.IncomePage;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsIncomePage;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        /// <summary>
        /// Rebuilt on each read from the two enum descriptions; descriptions "A" and "B" yield "A
        /// B:".
        /// </summary>
        public string Title => StringExtensions.FormatWith("{0} {1}:", Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// A new list is made on every read in this order, and the income page is not among its own
        /// related targets.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                SavvyHelpTarget.CashFlowScenarioOptionsCalendarPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage,
                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage

            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
