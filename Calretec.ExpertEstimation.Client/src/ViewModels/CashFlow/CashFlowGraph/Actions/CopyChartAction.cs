/*
 * Adds a copy-chart command to the cash flow graph's ribbon data group. It adds no logic and takes
 * all its copy behavior from CopyAnalysisChartActionBase.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.Analysis.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CashFlow.CashFlowResultsGraph;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph.Actions
{
  /// <summary>
  /// Order 1 puts this after RefreshDataAction (order 0) in the same group. It shares that action's
  /// owner view id, so both belong to one view, and it alone declares a required privilege.
  /// </summary>
  [RibbonGroup(RibbonGroup.CashFlowCashFlowGraphData, 1)]
  [Privilege(typeof(CopyCashFlowGraphPrivilege))]
  [RibbonOwnerViewId("A19BE48D-2A6F-4BF0-81A3-EACE952BFA96")]
  public class CopyChartAction : CopyAnalysisChartActionBase
  {
    /// <summary>
    /// Passes the services straight to the base and keeps none of its own.
    /// </summary>
    public CopyChartAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IClientEventBroker clientEventBroker)
      : base(securityProvider, productEditionProvider, clientEventBroker)
    { }
  }
}
