/*
 * Adds ExcludeFromCostEstimateActionBase to the ribbon of the direct cost schedule view with no
 * extra logic.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// This is the only action in this folder placed in the CostEstimateLineActions group; it passes
  /// 5.
  /// </summary>
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  [RibbonGroup(RibbonGroup.CostEstimateLineActions, 5)]
  public class ExcludeFromCostEstimateAction : ExcludeFromCostEstimateActionBase
  {
    /// <summary>
    /// Needs only the update-line operation factory plus the security and edition providers. The
    /// factory is the same UpdateCostEstimateLineOperation.Factory type that CloneResourceAction
    /// passes to its base, and all three go to the base unchanged.
    /// </summary>
    public ExcludeFromCostEstimateAction(
      UpdateCostEstimateLineOperation.Factory updateOperationFactory,
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider)
      : base(updateOperationFactory, securityProvider, productEditionProvider)
    {
    }
  }
}
