/*
 * Places MultiInsertLinesActionBase in this view's ribbon. It receives the same insert-line
 * operation factory type as InsertLinesAction, plus a modal dialog provider and the
 * InsertMultipleItemsViewModel factory.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Nested under InsertLineParentAction like InsertLinesAction, and numbered 1 to that action's
    /// 0 within Rest_InsertLinesAction.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_InsertLinesAction, 1)]
    [RibbonItemParent(typeof(InsertLineParentAction))]
    public class MultiInsertLinesAction : MultiInsertLinesActionBase
    {
        /// <summary>
        /// All five dependencies go to the base unchanged and in the same order.
        /// </summary>
        public MultiInsertLinesAction(
            IModalDialogProvider modalDialogProvider,
            InsertCostEstimateLineOperation.Factory insertOperationFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            InsertMultipleItemsViewModel.Factory insertMultipleItemsViewModelFactory)
            : base(modalDialogProvider, insertOperationFactory, securityProvider, productEditionProvider, insertMultipleItemsViewModelFactory)
        {
        }
    }
}
