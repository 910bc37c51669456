/*
 * Exposes ConvertEstimateModeActionBase as a ribbon action of the direct cost schedule view. It
 * adds only ribbon placement and constructor wiring, and whatever the action does when run comes
 * from the base class.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Sits in the CostEstimateHelperActions group with 0; EstimateRepresentsAction passes 1 to the
  /// same group.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateHelperActions, 0)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]

  public class ConvertEstimateModeAction : ConvertEstimateModeActionBase
  {
    /// <summary>
    /// Forwards its five dependencies, including the ConvertEstimateModeOperation factory, to the
    /// base constructor unchanged and in the same order.
    /// </summary>
    public ConvertEstimateModeAction(
      ConvertEstimateModeOperation.Factory convertEstimateModeOperationFactory,
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      IClientEventBroker clientEventBroker,
      IModalDialogProvider modalDialogProvider,
      IProductEditionProvider productEditionProvider)
      : base(convertEstimateModeOperationFactory, securityProvider, clientEventBroker, modalDialogProvider, productEditionProvider)
    {
    }
  }
}
