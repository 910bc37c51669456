/*
 * Registers the table-view grid search for the cost-estimate resource view, and the base class
 * provides all of its behaviour.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
  /// <summary>
  /// Last of the three ColumnChooser entries, after the filter editor (0) and column chooser (1).
  /// </summary>
  [RibbonGroup(RibbonGroup.ColumnChooser, 2)]
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
  {
    public OpenGridSearchAction(IClientEventBroker clientEventBroker,
                                ISecurityProvider securityProvider,
                                IProductEditionProvider productEditionProvider)
      : base(clientEventBroker, securityProvider, productEditionProvider)
    { }
  }
}
