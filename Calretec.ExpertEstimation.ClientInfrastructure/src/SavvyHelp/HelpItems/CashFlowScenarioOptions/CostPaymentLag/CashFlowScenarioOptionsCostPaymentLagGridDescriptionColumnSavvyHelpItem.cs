/*
 * Provides the help entry for the description column of the cost payment lag grid, through the
 * ISavvyHelpItem members. Every getter is expression-bodied, so nothing is cached and each access
 * recomputes its value. Content, target, element type and area are fixed per class, while the
 * title and related list are assembled on demand.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag;

public class CashFlowScenarioOptionsCostPaymentLagGridDescriptionColumnSavvyHelpItem : ISavvyHelpItem
{
    #region Public properties

    /// <summary>
    /// Text is read from the static CashFlowScenarioOptionsSavvyDescriptions member on each access,
    /// not held in a field here.
    /// </summary>
    public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagDescriptionColumn;

    public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagDescriptionColumn;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Lists the window, the page and eleven-minus-two sibling columns and settings, eleven targets
    /// in all, leaving out the description column itself. The order written here is kept by Select
    /// and ToList, and each read returns a separate new list.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagNameColumn,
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
