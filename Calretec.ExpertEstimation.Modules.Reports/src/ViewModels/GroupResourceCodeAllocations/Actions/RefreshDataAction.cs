/*
 * Adapts the shared refresh-data action to the group resource code allocations view, mirroring the
 * direct cost code variant with a different view id and group.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResourceCodeAllocations.Actions;

/// <summary>
/// Order 0 is lower than the order 1 on this folder's save action, which carries the same view id.
/// </summary>
[RibbonOwnerViewId("0468417B-EB02-4EF2-AF19-E48CCF7BEBBD")]
[RibbonGroup(RibbonGroup.GroupResourceCodeAllocations_ModifyData, order: 0)]
public sealed class RefreshDataAction : ViewModels.Actions.RefreshDataAction {
    /// <summary>
    /// Forwards each dependency to the base constructor unchanged.
    /// </summary>
    public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) {
    }
}
