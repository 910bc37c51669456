/*
 * Provides the help entry for the unit column of the cost payment lag grid, through the
 * ISavvyHelpItem members. All properties are expression-bodied and recompute on each read, so the
 * class keeps no state. Its related list names the other entries on the same page, and its title
 * combines the target and element type descriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag;

public class CashFlowScenarioOptionsCostPaymentLagGridUnitColumnSavvyHelpItem : ISavvyHelpItem
{
    #region Public properties

    public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagUnitColumn;

    public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagUnitColumn;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

    /// <summary>
    /// The two placeholders are filled with the target's description and the element type's
    /// description in that order, ending with a colon.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Lists eleven targets, the window, the page and the page's other columns and settings, but
    /// not the unit column itself. Select and ToList keep this order and build a new list every
    /// time the property is read.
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
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCodeColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagInheritingFrom,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCostDelay
            }
            .Select(t => new RelatedSavvyHelpTarget(t))
            .ToList();
    #endregion
}
