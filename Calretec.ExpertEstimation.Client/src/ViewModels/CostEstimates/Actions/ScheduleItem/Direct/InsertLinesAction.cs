/*
 * Puts InsertLinesActionBase on the ribbon of the direct cost schedule view, handing it the
 * InsertCostEstimateLineOperation factory and adding no logic of its own.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Child of InsertLineParentAction, like MultiInsertLinesAction. Within
  /// CostEstimateResourcesFifth this action passes 0 and MultiInsertLinesAction passes 1.
  /// </summary>
  [RibbonItemParentAttribute(typeof(InsertLineParentAction))]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  [RibbonGroup(RibbonGroup.CostEstimateResourcesFifth, 0)]
  public class InsertLinesAction : InsertLinesActionBase
  {
    /// <summary>
    /// The three dependencies go to the base constructor unchanged and in the same order.
    /// </summary>
    public InsertLinesAction(
       InsertCostEstimateLineOperation.Factory insertOperationFactory,
       Calretec.ExpertEstimation.Security.ISecurityProvider securityProvider,
       IProductEditionProvider productEditionProvider)
       : base(
           insertOperationFactory,
           securityProvider,
           productEditionProvider)
    {
    }
  }
}
