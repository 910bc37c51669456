/*
 * Attaches the shared refresh and save-configuration report actions to the cash flow results view.
 * Each subclass only passes its three services to the base action, and its attributes name the
 * owning view id and the ribbon group flags, ResultsView combined with ReportCashFlow.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CashFlowResults.Actions;

/// <summary>
/// Both actions in this file carry the same owner view id.
/// </summary>
[RibbonOwnerViewId("112C4E35-F962-482E-9578-C7AB8B1BE6C6")]
[RibbonGroup(RibbonGroup.ResultsView | RibbonGroup.ReportCashFlow, 0)]
public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
{
 public RefreshDataAction(
  IClientEventBroker clientEventBroker,
  ISecurityProvider securityProvider,
  IProductEditionProvider productEditionProvider)
  : base(clientEventBroker, securityProvider, productEditionProvider)
 {
 }
}

/// <summary>
/// The flags match RefreshDataAction; only the trailing number differs, 1 here against 0 there.
/// </summary>
[RibbonGroup(RibbonGroup.ResultsView | RibbonGroup.ReportCashFlow, 1)]
[RibbonOwnerViewId("112C4E35-F962-482E-9578-C7AB8B1BE6C6")]
public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
{
 /// <summary>
 /// Adds no behaviour and keeps the base action's constructor contract unchanged.
 /// </summary>
 public SaveReportConfigurationAction(
  IClientEventBroker clientEventBroker,
  ISecurityProvider securityProvider,
  IProductEditionProvider productEditionProvider)
  : base(clientEventBroker, securityProvider, productEditionProvider)
 {
 }
}
