/*
 * Describes the cost delay field of the cost payment lag page for the help system. The class name
 * says Type, but its content, target and related list all concern cost delay. It is a stateless
 * ISavvyHelpItem like the others in this folder.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag
{
    public class CashFlowScenarioOptionsCostPaymentLagTypeSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Content and Target both use the cost delay entries, so the text and the title describe
        /// the same field.
        /// </summary>
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagCostDelay;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCostDelay;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// This holds the same targets as the inheriting-from item's list, with inheriting-from in
        /// place of cost delay, so neither field lists itself.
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
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagInheritingFrom,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
