/*
 * Provides the help entry for the subcontractor or supplier column of the cost payment lag grid,
 * through the ISavvyHelpItem members. Every property is a getter with no backing field, so values
 * are recomputed on each access. The title is formatted from the target and element type
 * descriptions, and the related list is wrapped into RelatedSavvyHelpTarget objects.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag;

public class CashFlowScenarioOptionsCostPaymentLagGridSubcontractorSupplierColumnSavvyHelpItem : ISavvyHelpItem
{
    #region Public properties

    /// <summary>
    /// Comes from the static description class on every read, so nothing here caches the text.
    /// </summary>
    public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagSubcontractorSupplierColumn;

    public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSubcontractorSupplierColumn;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

    /// <summary>
    /// FormatWith is given the target's description first and the element type's description
    /// second, matching the order of the placeholders before the colon.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// The window, the page and nine other page entries, eleven targets in all, leave out this
    /// column's own target. Each read projects them in this order into a newly built list.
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
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCodeColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagUnitColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagInheritingFrom,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCostDelay
            }
            .Select(t => new RelatedSavvyHelpTarget(t))
            .ToList();
    #endregion
}
