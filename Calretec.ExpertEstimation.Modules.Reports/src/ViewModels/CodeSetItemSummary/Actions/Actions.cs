/*
 * Attaches the shared refresh and save-configuration report actions to the code set item summary
 * view. Each subclass only forwards its three services to the base action and adds attributes
 * naming the owning view id and the ribbon group flags.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetItemSummary.Actions;

/// <summary>
/// The flags combine ReportView, ResultsView and ReportCashFlow. This is a wider set than the cash
/// flow results actions use.
/// </summary>
[RibbonGroup(RibbonGroup.ReportView | RibbonGroup.ResultsView | RibbonGroup.ReportCashFlow, 0)]
[RibbonOwnerViewId("6C03B254-AF84-4AEB-B80B-9E679C308D5B")]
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
/// This uses the same owner view id and flags as RefreshDataAction above; only the trailing number
/// differs, 1 against 0.
/// </summary>
[RibbonOwnerViewId("6C03B254-AF84-4AEB-B80B-9E679C308D5B")]
[RibbonGroup(RibbonGroup.ReportView | RibbonGroup.ResultsView | RibbonGroup.ReportCashFlow, 1)]
public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
{
 public SaveReportConfigurationAction(
  IClientEventBroker clientEventBroker,
  ISecurityProvider securityProvider,
  IProductEditionProvider productEditionProvider)
  : base(clientEventBroker, securityProvider, productEditionProvider)
 {
 }
}
