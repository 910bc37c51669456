/*
 * Provides the help entry for the name column of the cost payment processing grid and the set of
 * related topics shown with it. The class keeps no fields, and every property is a getter, so its
 * values are produced fresh on each access.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
    /// <summary>
    /// Uses GridColumn as ElementType and CashFlowScenarioOptions as Area, like its sibling column
    /// items, so it groups with them.
    /// </summary>
    public class CashFlowScenarioOptionsCostPaymentProcessingGridNameColumnSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingNameColumn;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingNameColumn;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// Yields the Target description and the ElementType description separated by a space,
        /// followed by a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Its twelve targets are everything in this grid's help set except NameColumn, so
                // the item does not list itself as related. Keep this in step with the sibling
                // items when columns change.
                var relatedTargetsEnum = new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSummaryColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingBaseRateColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCalculatedRateColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSubcontractorSupplierColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCodeColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingUnitColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule,
                };

                // Converts every listed enum into a RelatedSavvyHelpTarget without reordering. The
                // returned list is new on each call and is not shared between callers.
                return relatedTargetsEnum.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
    }
}
