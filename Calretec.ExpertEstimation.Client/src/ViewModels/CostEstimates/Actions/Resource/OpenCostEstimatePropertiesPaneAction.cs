/*
 * Registers the cost-estimate properties pane command for the resource view, and the base class
 * provides all of its behaviour.
 */
using System.ComponentModel.Composition;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
  /// <summary>
  /// Sixth in DefaultActionsGroup, after paste (0), redo (3) and save (4). Unlike its siblings, the
  /// constructor takes the broker last and forwards the arguments in that order.
  /// </summary>
  [RibbonGroup(RibbonGroup.DefaultActionsGroup, 5)]
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  public class OpenCostEstimatePropertiesPaneAction : OpenCostEstimatePropertiesPaneActionBase
  {
    public OpenCostEstimatePropertiesPaneAction(ISecurityProvider securityProvider,
                                                IProductEditionProvider productEditionProvider,
                                                IClientEventBroker clientEventBroker)
      : base(securityProvider, productEditionProvider, clientEventBroker)
    { }
  }
}
