/*
 * Connects GoToMatrixItemCostEstimateActionBase to the direct cost schedule view, handing it a
 * matrix provider and a view activator for MatrixDetailActivationContext.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Matrices;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// This is the only sealed action in this folder, so it cannot be subclassed. Its group is
  /// CostEstimateResourcesFourth with 3.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateResourcesFourth, 3)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public sealed class GoToMatrixItemAction : GoToMatrixItemCostEstimateActionBase
  {
    /// <summary>
    /// All four dependencies pass to the base constructor unchanged and in the same order.
    /// </summary>
    public GoToMatrixItemAction(
      IMatrixProvider matrixProvider,
      IContextualViewActivator<MatrixDetailActivationContext> viewActivator,
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider)
      : base(
          matrixProvider,
          viewActivator,
          securityProvider,
          productEditionProvider)
    {
    }
  }
}
