/*
 * Provides the help entry for the name column of the cost payment lag grid, through the
 * ISavvyHelpItem members. The properties hold no state: each is recomputed when read, from static
 * descriptions and enum values. The title pairs this item's target with its grid-column element
 * type, and the related list points to neighbouring help targets.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag;

public class CashFlowScenarioOptionsCostPaymentLagGridNameColumnSavvyHelpItem : ISavvyHelpItem
{
    #region Public properties

    public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagNameColumn;

    public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagNameColumn;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

    /// <summary>
    /// The placeholders take, in order, the target's description and the element type's
    /// description, with a colon after both; the string is rebuilt each time Title is read.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Eleven related targets: the window, the page and the page's other columns and settings,
    /// excluding the name column. Because a new list is made per read, editing the result never
    /// changes what the next read returns.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagDescriptionColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSummaryColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagBaseRateColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCalculatedRateColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagSubcontractorSupplierColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCodeColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagUnitColumn,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagInheritingFrom,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCostDelay
            }
            .Select(t => new RelatedSavvyHelpTarget(t))
            .ToList();
    #endregion
}
