/*
 * Adds multi-line insertion to the subcontractor cost estimate view. MultiInsertLinesActionBase
 * gets a modal dialog provider and the InsertMultipleItemsViewModel factory in addition to the
 * InsertCostEstimateLineOperation factory that InsertLinesAction also uses.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item sits under InsertLineParentAction with 1 in RecordLine, next to InsertLinesAction at 0.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.RecordLine, 1)]
[RibbonItemParent(typeof(InsertLineParentAction))]
public class MultiInsertLinesAction : MultiInsertLinesActionBase
{
    /// <summary>
    /// The five services are passed through in the base constructor's order, even where the
    /// parameter order here differs from the sibling actions.
    /// </summary>
    public MultiInsertLinesAction(
        IModalDialogProvider modalDialogProvider,
        InsertCostEstimateLineOperation.Factory insertOperationFactory,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        InsertMultipleItemsViewModel.Factory insertMultipleItemsViewModelFactory)
        : base(
            modalDialogProvider,
            insertOperationFactory,
            securityProvider,
            productEditionProvider,
            insertMultipleItemsViewModelFactory)
    {
    }
}
