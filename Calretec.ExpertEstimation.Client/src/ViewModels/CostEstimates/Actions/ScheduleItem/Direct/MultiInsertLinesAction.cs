/*
 * Puts MultiInsertLinesActionBase under the same parent ribbon item as InsertLinesAction. On top
 * of the insert operation factory both share, it adds a modal dialog provider and an
 * InsertMultipleItemsViewModel factory.
 */
using Autofac;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Child of InsertLineParentAction with 1 in CostEstimateResourcesFifth, where InsertLinesAction
  /// passes 0.
  /// </summary>
  [RibbonItemParentAttribute(typeof(InsertLineParentAction))]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  [RibbonGroup(RibbonGroup.CostEstimateResourcesFifth, 1)]
  public class MultiInsertLinesAction : MultiInsertLinesActionBase
  {
    /// <summary>
    /// Both insert actions receive the same InsertCostEstimateLineOperation.Factory type. This one
    /// also takes the dialog provider and the view-model factory, and forwards all five to the base
    /// unchanged and in the same order.
    /// </summary>
    public MultiInsertLinesAction(
      IModalDialogProvider modalDialogProvider,
      InsertCostEstimateLineOperation.Factory insertOperationFactory,
      ExpertEstimation.Security.ISecurityProvider securityProvider,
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
}
