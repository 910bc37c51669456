/*
 * Describes the inheriting-from field of the cost payment lag page for the help system. Like the
 * other items it holds no state, and each getter computes its value when read. The related list
 * ties the field to the window, the page, the page's eight columns and the cost delay field.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag
{
    public class CashFlowScenarioOptionsCostPaymentLagInheritingFromSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagInheritingFrom;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagInheritingFrom;
        /// <summary>
        /// Marked as a Field rather than a GridColumn, so its title ends with the field type's
        /// description.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists eleven targets, leaving out this item's own field, and wraps each in a
        /// RelatedSavvyHelpTarget in the listed order.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.CashFlowScenarioOptionsWindow,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagNameColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagDescriptionColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSummaryColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagBaseRateColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCalculatedRateColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSubcontractorSupplierColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCodeColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagUnitColumn,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCostDelay,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
