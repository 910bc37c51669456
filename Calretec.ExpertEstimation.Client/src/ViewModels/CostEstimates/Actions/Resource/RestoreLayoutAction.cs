/*
 * Registers the cost-estimate grid layout restore command for the resource view, passing the grid
 * layout manager to the base class, which provides all of its behaviour.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
  /// <summary>
  /// Placed at position 10 in the Common ribbon group.
  /// </summary>
  [RibbonGroup(RibbonGroup.Common, 10)]
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  public class RestoreLayoutAction : CostEstimateRestoreLayoutActionBase
  {
    public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
      : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
    {
    }
  }
}
