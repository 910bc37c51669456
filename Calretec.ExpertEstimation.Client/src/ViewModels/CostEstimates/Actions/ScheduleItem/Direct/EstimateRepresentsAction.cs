/*
 * Registers EstimateRepresentsActionBase as a ribbon action of the direct cost schedule view. The
 * behaviour lives in the base class, which is given a factory for EstimateRepresentsOperation.
 * This subclass contributes only its ribbon attributes and a pass-through constructor, so the
 * ribbon placement is the only thing that differs per view.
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
  /// Sits in CostEstimateHelperActions with 1; ConvertEstimateModeAction passes 0 to the same
  /// group.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateHelperActions, 1)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class EstimateRepresentsAction : EstimateRepresentsActionBase
  {
    /// <summary>
    /// Only the operation factory, security provider, edition provider and broker are needed; all are
    /// passed on as they are.
    /// </summary>
    public EstimateRepresentsAction(
      EstimateRepresentsOperation.Factory estimateRepresentsOperationFactory,
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider,
      ClientInfrastructure.EventsBroker.IClientEventBroker clientEventBroker)
      : base(estimateRepresentsOperationFactory, securityProvider, productEditionProvider, clientEventBroker)
    {
    }
  }
}
