/*
 * Registers the table-view column chooser for the cost-estimate resource view, and the base class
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
  /// Second in the ColumnChooser group, between the filter editor (0) and grid search (2).
  /// </summary>
  [RibbonGroup(RibbonGroup.ColumnChooser, 1)]
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
  {
    public OpenColumnChooserAction(IClientEventBroker clientEventBroker,
                                   ISecurityProvider securityProvider,
                                   IProductEditionProvider productEditionProvider)
      : base(clientEventBroker, securityProvider, productEditionProvider)
    { }
  }
}
