/*
 * Gives the direct cost schedule view its own ribbon entry for CreateTakeOffSetActionBase, which
 * is handed a dialog view-model factory and a take-off set command service. This subclass
 * contributes only ribbon metadata and wiring.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Declared as a child of CreateAction rather than as a standalone ribbon item. Its group is
  /// CostEstimateResourcesFourth with 0, beside GoToDefinitionAction (1), GoToResourceAction (2)
  /// and GoToMatrixItemAction (3).
  /// </summary>
  [RibbonItemParent(typeof(CreateAction))]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  [RibbonGroup(RibbonGroup.CostEstimateResourcesFourth, 0)]
  public class CreateTakeOffSetAction : CreateTakeOffSetActionBase
  {
    /// <summary>
    /// Dependencies reach the base constructor unchanged and in the same order.
    /// </summary>
    public CreateTakeOffSetAction(
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider,
      IClientEventBroker clientEventBroker,
      IModalDialogProvider modalDialogProvider,
      CreateTakeOffSetViewModel.Factory createTakeOffSetViewModelFactory,
      ITakeOffSetCommandService takeOffCommandService)
      : base(securityProvider, productEditionProvider, clientEventBroker, modalDialogProvider, createTakeOffSetViewModelFactory, takeOffCommandService)
    {
    }
  }
}
