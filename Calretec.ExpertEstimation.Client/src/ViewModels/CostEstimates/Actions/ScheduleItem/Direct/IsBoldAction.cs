/*
 * Puts IsBoldActionBase on the ribbon of the direct cost schedule view, paired with the
 * SetLineBoldOperation factory. It is one of four style actions in this folder that share the
 * CostEstimateStyle group and the same constructor shape.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Uses CostEstimateStyle with 0; the italics, underline and highlight actions pass 1, 2 and 4.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateStyle, 0)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class IsBoldAction : IsBoldActionBase
  {
    /// <summary>
    /// The broker, operation factory, security provider and edition provider reach the base
    /// unchanged and in the same order.
    /// </summary>
    public IsBoldAction(
        IClientEventBroker clientEventBroker,
        SetLineBoldOperation.Factory operationFactory,
        Calretec.ExpertEstimation.Security.ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(
            clientEventBroker,
            operationFactory,
            securityProvider,
            productEditionProvider)
    { }
  }
}
