/*
 * Puts IsItalicsActionBase on the ribbon of the direct cost schedule view with the
 * SetLineItalicsOperation factory. The class only fixes placement and wiring.
 */
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Uses CostEstimateStyle with 1, next to bold at 0.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateStyle, 1)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class IsItalicsAction : IsItalicsActionBase
  {
    /// <summary>
    /// Has the same four-parameter shape as the other style actions, and everything is forwarded to
    /// the base unchanged and in the same order.
    /// </summary>
    public IsItalicsAction(
      IClientEventBroker clientEventBroker,
      SetLineItalicsOperation.Factory operationFactory,
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider)
      : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
    { }
  }
}
