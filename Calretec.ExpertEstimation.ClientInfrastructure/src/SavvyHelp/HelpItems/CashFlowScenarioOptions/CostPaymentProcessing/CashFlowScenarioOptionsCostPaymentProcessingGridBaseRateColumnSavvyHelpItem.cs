/*
 * Describes the help entry for the base rate column of the cost payment processing grid. It ties
 * the column's content, target, grid-column element type and area together, and links the entry to
 * the window, to the cost payment processing page and to that grid's other columns and settings.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
    public class CashFlowScenarioOptionsCostPaymentProcessingGridBaseRateColumnSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingBaseRateColumn;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingBaseRateColumn;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        /// <summary>
        /// Computed on each read from the two enum descriptions with a trailing colon; with
        /// descriptions "A" and "B" the result is "A B:".
        /// </summary>
        public string Title => StringExtensions.FormatWith("{0} {1}:", Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// The list holds twelve targets and leaves out the base rate column itself. Each target is
        /// wrapped in a new RelatedSavvyHelpTarget on every read, and the trailing comma before the
        /// closing brace is legal C# and adds no entry.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingNameColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSummaryColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCalculatedRateColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSubcontractorSupplierColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCodeColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingUnitColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule,

            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
