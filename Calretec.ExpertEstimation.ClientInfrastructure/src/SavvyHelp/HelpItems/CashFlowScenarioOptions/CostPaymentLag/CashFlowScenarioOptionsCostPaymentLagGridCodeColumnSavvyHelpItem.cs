/*
 * Provides the help entry for the code column of the cost payment lag grid, through the
 * ISavvyHelpItem members. No state is stored: each getter recomputes its value from static
 * description text and enum members. The Extensions namespace is imported for the FormatWith call
 * that builds the title.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag;

public class CashFlowScenarioOptionsCostPaymentLagGridCodeColumnSavvyHelpItem : ISavvyHelpItem
{
    #region Public properties

    public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagCodeColumn;

    public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCodeColumn;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

    /// <summary>
    /// FormatWith receives the target's description and then the element type's description for the
    /// two placeholders, so the target's text comes first and a colon ends the title.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Eleven entries: the window, the page and the page's other columns and settings, with this
    /// column's own target omitted. Select wraps each one in a RelatedSavvyHelpTarget, and ToList
    /// gives a new list on every read.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagNameColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagDescriptionColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSummaryColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagBaseRateColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCalculatedRateColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSubcontractorSupplierColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagUnitColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagInheritingFrom,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCostDelay
            }
            .Select(t => new RelatedSavvyHelpTarget(t))
            .ToList();
    #endregion
}
