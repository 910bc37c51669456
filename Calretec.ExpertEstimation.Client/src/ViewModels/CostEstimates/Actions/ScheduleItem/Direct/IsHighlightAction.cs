/*
 * Puts IsHighlightActionBase on the ribbon of the direct cost schedule view, paired with the
 * SetLineHighlightOperation factory. Apart from the operation type, it is built exactly like the
 * bold, italics and underline actions.
 */
using Autofac;

using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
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
  /// Uses CostEstimateStyle with 4, while bold, italics and underline use 0, 1 and 2. No action in
  /// this folder uses 3 in that group.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateStyle, 4)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class IsHighlightAction : IsHighlightActionBase
  {
    /// <summary>
    /// All four dependencies pass to the base constructor unchanged.
    /// </summary>
    public IsHighlightAction(
      IClientEventBroker clientEventBroker,
      SetLineHighlightOperation.Factory operationFactory,
      Calretec.ExpertEstimation.Security.ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider)
      : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
    { }
  }
}
