/*
 * Adds a refresh-data command to the cash flow graph's ribbon data group. All of its behavior
 * comes from RefreshDataActionBase.
 */
using Calretec.ExpertEstimation.Client.ViewModels.Graphing.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph.Actions
{
  /// <summary>
  /// Order 0 places this first in the group, ahead of CopyChartAction. No Privilege attribute is
  /// declared here.
  /// </summary>
  [RibbonGroup(RibbonGroup.CashFlowCashFlowGraphData, 0)]
  [RibbonOwnerViewId("A19BE48D-2A6F-4BF0-81A3-EACE952BFA96")]
  public class RefreshDataAction : RefreshDataActionBase
  {
    /// <summary>
    /// The event broker comes first here, unlike CopyChartAction's constructor, because
    /// RefreshDataActionBase takes its arguments in this order.
    /// </summary>
    public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
      : base(clientEventBroker, securityProvider, productEditionProvider)
    { }
  }
}
