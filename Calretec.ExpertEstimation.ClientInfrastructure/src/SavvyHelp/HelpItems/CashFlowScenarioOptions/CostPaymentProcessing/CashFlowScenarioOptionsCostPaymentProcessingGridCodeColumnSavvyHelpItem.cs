/*
 * Gives the help entry for the code column of the cost payment processing grid, together with the
 * related topics linked from it. All members are computed getters over constants, so there is no
 * shared state and no required sequence of calls.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentProcessing
{
    /// <summary>
    /// Both ElementType (GridColumn) and Area match the other column items beside it, and only
    /// Content and Target differ.
    /// </summary>
    public class CashFlowScenarioOptionsCostPaymentProcessingGridCodeColumnSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentProcessingCodeColumn;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCodeColumn;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;
        /// <summary>
        /// Built from the descriptions of Target and ElementType, joined by a space with a colon
        /// appended. The result is not cached.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Holds twelve entries and skips CodeColumn, which is this item's own Target. A
                // column added to the grid must be added here by hand to appear as related.
                var relatedTargetsEnum = new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingNameColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSummaryColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingBaseRateColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingCalculatedRateColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingSubcontractorSupplierColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingUnitColumn,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,
                    SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule,
                };

                // Projection keeps the order written above, and ToList hands back a fresh list on
                // each access, so callers cannot alter one another's results.
                return relatedTargetsEnum.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
    }
}
