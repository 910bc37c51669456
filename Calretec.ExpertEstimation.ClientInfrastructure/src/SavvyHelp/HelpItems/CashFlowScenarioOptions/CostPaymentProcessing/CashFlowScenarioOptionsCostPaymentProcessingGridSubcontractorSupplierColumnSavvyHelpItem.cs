/*
 * Supplies the help entry for the subcontractor supplier column of the cost payment processing
 * grid, along with related topics a user can follow from it. All members are stateless getters
 * over constants, so results do not depend on earlier calls.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
    /// <summary>
    /// Fixed GridColumn element type and CashFlowScenarioOptions area place it among the other
    /// column items of this page.
    /// </summary>
    public class CashFlowScenarioOptionsCostPaymentProcessingGridSubcontractorSupplierColumnSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingSubcontractorSupplierColumn;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSubcontractorSupplierColumn;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// Text is the Target description, one space, the ElementType description and a colon,
        /// formatted anew on each read.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Twelve entries cover the window, the page, the remaining columns and the
                // inheriting, type and rule targets. SubcontractorSupplierColumn is excluded
                // because it is this item's own Target.
                var relatedTargetsEnum = new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingNameColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSummaryColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingBaseRateColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCalculatedRateColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCodeColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingUnitColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule,
                };

                // Builds a RelatedSavvyHelpTarget for each enum value in list order. A fresh list
                // is returned on every get, so a caller's edits never leak into another caller's
                // copy.
                return relatedTargetsEnum.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
    }
}
