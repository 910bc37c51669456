/*
 * Provides the help entry for the calculated-rate column of the cost payment lag grid, through the
 * ISavvyHelpItem members. Each member is an expression-bodied getter, so the class stores no state
 * and recomputes every value on each read. The values come from static description text and enum
 * members.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.CostPaymentLag;

public class CashFlowScenarioOptionsCostPaymentLagGridCalculatedRateColumnSavvyHelpItem : ISavvyHelpItem
{
    #region Public properties

    public string Content => CashFlowScenarioOptionsSavvyDescriptions.CostPaymentLagCalculatedRateColumn;

    public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagCalculatedRateColumn;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

    /// <summary>
    /// Built by string interpolation from the target's description, one space, the element type's
    /// description and a closing colon, and rebuilt on every read.
    /// </summary>
    public string Title => $"{Target.GetDescription()} {ElementType.GetDescription()}:";

    /// <summary>
    /// Holds eleven targets: the window, the page, and the page's other columns and settings, with
    /// this item's own target left out. Each read builds a new list in this order, so a caller that
    /// changes the returned list does not affect later reads.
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
