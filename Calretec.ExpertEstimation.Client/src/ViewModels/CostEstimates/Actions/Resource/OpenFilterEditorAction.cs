/*
 * Registers the table-view filter editor for the cost-estimate resource view, and the base class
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
  /// First in the ColumnChooser group, ahead of the column chooser (1) and grid search (2).
  /// </summary>
  [RibbonGroup(RibbonGroup.ColumnChooser, 0)]
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
  {
    public OpenFilterEditorAction(IClientEventBroker clientEventBroker,
                                  ISecurityProvider securityProvider,
                                  IProductEditionProvider productEditionProvider)
      : base(clientEventBroker, securityProvider, productEditionProvider)
    { }
  }
}
