/*
 * Connects GoToResourceActionBase to the direct cost schedule view, giving it a resource provider
 * and a view activator for ResourceExplorerResourceFilterActivationContext. The class itself adds
 * no behaviour.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Resources;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Uses group CostEstimateResourcesFourth with 2, between GoToDefinitionAction (1) and
  /// GoToMatrixItemAction (3).
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateResourcesFourth, 2)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class GoToResourceAction : GoToResourceActionBase
  {
    /// <summary>
    /// Forwards its four dependencies to the base constructor unchanged and in the same order.
    /// </summary>
    public GoToResourceAction(
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      IResourceProvider resourceProvider,
      IContextualViewActivator<ResourceExplorerResourceFilterActivationContext> viewActivator,
      IProductEditionProvider productEditionProvider)
        : base(securityProvider, resourceProvider, viewActivator, productEditionProvider)
    {
    }
  }
}
