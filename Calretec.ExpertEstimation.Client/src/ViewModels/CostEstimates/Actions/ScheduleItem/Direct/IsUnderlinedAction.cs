/*
 * Puts IsUnderlinedActionBase on the ribbon of the direct cost schedule view, paired with the
 * SetLineUnderlineOperation factory; no behaviour is added here.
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
  /// Uses CostEstimateStyle with 2, after italics at 1 and before highlight at 4.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateStyle, 2)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class IsUnderlinedAction : IsUnderlinedActionBase
  {
    /// <summary>
    /// The operation factory must be SetLineUnderlineOperation.Factory to match the base
    /// constructor. The other three dependencies are the same as for the other style actions and
    /// are forwarded unchanged.
    /// </summary>
    public IsUnderlinedAction(
            IClientEventBroker clientEventBroker,
            SetLineUnderlineOperation.Factory operationFactory,
            Calretec.ExpertEstimation.Security.ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
    { }
  }
}
