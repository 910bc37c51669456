/*
 * Declares a save-configuration action for the same report view as the refresh action and adds no
 * behavior of its own: the empty class passes its broker, security and edition providers to
 * ViewModels.Actions.SaveReportConfigurationAction.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates.Actions;

/// <summary>
/// Only the RibbonGroup second argument differs from the refresh action's attributes, taking 1
/// instead of 0.
/// </summary>
[RibbonOwnerViewId("65E15A4E-13F6-43BF-B9E8-7257FD492380")]
[RibbonGroup(RibbonGroup.ReportGroup, 1)]
public class SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : ViewModels.Actions.SaveReportConfigurationAction(clientEventBroker, securityProvider, productEditionProvider);
