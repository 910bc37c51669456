/*
 * Declares a refresh action for one report view and adds no behavior of its own: the class body is
 * empty, and its three services go straight to the base ViewModels.Actions.RefreshDataAction
 * constructor.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates.Actions;

/// <summary>
/// This owner id string matches the save configuration action's, so both attach to the same view;
/// the second group argument is 0 here and 1 there.
/// </summary>
[RibbonOwnerViewId("65E15A4E-13F6-43BF-B9E8-7257FD492380")]
[RibbonGroup(RibbonGroup.ReportGroup, 0)]
public class RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : ViewModels.Actions.RefreshDataAction(clientEventBroker, securityProvider, productEditionProvider);
