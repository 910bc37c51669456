/*
 * Describes the cost payment lag page as a Page-type help entry and gives it the widest related
 * list in this group. That list covers the window, the five other option pages, the page's eight
 * columns and its two fields.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag
{
    public class CashFlowScenarioOptionsCostPaymentLagPageSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text comes from the shared descriptions holder under the page's own entry and is
        /// read fresh on each access.
        /// </summary>
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagPage;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        /// <summary>
        /// For this item the title is the page target's description, a space, the Page element
        /// type's description and a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Sixteen targets in order, with pages before columns and fields. The page itself is left
        /// out, and the list is rebuilt on every read, so edits by a caller do not persist.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.CashFlowScenarioOptionsWindow,
            SavvyHelpTarget.CashFlowScenarioOptionsCalendarPage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage,
            SavvyHelpTarget.CashFlowScenarioOptionsIncomePage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagNameColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagDescriptionColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSummaryColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagBaseRateColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCalculatedRateColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSubcontractorSupplierColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCodeColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagUnitColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagInheritingFrom,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCostDelay,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
