/*
 * Adapts the shared save-report-configuration action to the group resource code allocations view,
 * supplying only ribbon placement metadata.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResourceCodeAllocations.Actions;

/// <summary>
/// Uses the same owner view id and group as the refresh action in this folder, with order 1 after
/// its order 0.
/// </summary>
[RibbonOwnerViewId("0468417B-EB02-4EF2-AF19-E48CCF7BEBBD")]
[RibbonGroup(RibbonGroup.GroupResourceCodeAllocations_ModifyData, order: 1)]
public sealed class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction {
    /// <summary>
    /// Holds no state; every dependency goes straight to the base class.
    /// </summary>
    public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) {
    }
}
