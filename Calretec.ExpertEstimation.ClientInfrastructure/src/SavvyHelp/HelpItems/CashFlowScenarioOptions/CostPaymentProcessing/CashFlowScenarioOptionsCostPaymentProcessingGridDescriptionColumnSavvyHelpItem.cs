/*
 * Describes the description column of the cost payment processing grid for the help system and
 * lists the neighbouring grid topics to offer as related. Nothing is stored: each getter returns a
 * constant or builds its value on demand, so reads can happen in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
    /// <summary>
    /// Differs from the other column items in this area only by its Content string and its Target
    /// value.
    /// </summary>
    public class CashFlowScenarioOptionsCostPaymentProcessingGridDescriptionColumnSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingDescriptionColumn;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// Formats the Target description, a space, then the ElementType description, and ends with
        /// a colon, recomputing the text per read.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Covers the window, the page, eight other columns, and the inheriting, type and
                // rule targets, twelve in all. DescriptionColumn is omitted so this item does not
                // point to itself.
                var relatedTargetsEnum = new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingNameColumn,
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

                // Each enum value becomes a RelatedSavvyHelpTarget in the same order. Because a
                // new list is built per get, changes a caller makes to it stay local to that
                // caller.
                return relatedTargetsEnum.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

    }
}
