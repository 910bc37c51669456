/*
 * Supplies the help entry for the calculated rate column of the cost payment processing grid in
 * the cash flow scenario options area, along with the related help topics a reader can move to
 * from it. Every member is a getter with no stored state, so each value is rebuilt on every read
 * and no call order matters.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
    /// <summary>
    /// Every ISavvyHelpItem member here returns a fixed value, so any two instances behave the
    /// same.
    /// </summary>
    public class CashFlowScenarioOptionsCostPaymentProcessingGridCalculatedRateColumnSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingCalculatedRateColumn;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCalculatedRateColumn;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// Places the Target text and the ElementType text side by side with one space, ends with a
        /// colon, and formats again on each read.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Lists twelve targets: the window, the page, the other grid columns, and the
                // inheriting, type and rule entries. The calculated rate column itself is left
                // out, so the item never links to itself.
                var relatedTargetsEnum = new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingNameColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSummaryColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingBaseRateColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSubcontractorSupplierColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCodeColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingUnitColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule,
                };

                // Wraps each enum value in a RelatedSavvyHelpTarget, keeping list order. A new
                // list comes back per call, so a caller that edits it does not affect the next
                // caller.
                return relatedTargetsEnum.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

    }
}
