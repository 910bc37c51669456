/*
 * Registers the parent split paste command for the cost-estimate resource view. It needs neither
 * the event broker nor any other service beyond security and edition, and the base class provides
 * all of its behaviour.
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
  /// First entry in DefaultActionsGroup.
  /// </summary>
  [RibbonGroup(RibbonGroup.DefaultActionsGroup, 0)]
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  public class PasteParentSplitAction : PasteParentSplitActionBase
  {
    public PasteParentSplitAction(ISecurityProvider securityProvider,
                                    IProductEditionProvider productEditionProvider)
      : base(securityProvider, productEditionProvider)
    { }
  }
}
