/*
 * Adapts the shared refresh-data action to the direct cost code allocations view, adding only
 * ribbon placement on top of the inherited behavior.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.DirectCostCodeAllocations.Actions;

/// <summary>
/// The owner view id is the same as on this folder's save action, and order 0 here is lower than
/// its order 1.
/// </summary>
[RibbonOwnerViewId("c97bd4fb-b596-4b3e-90da-59ec5133c996")]
[RibbonGroup(RibbonGroup.DirectCostCodeAllocations_ModifyData, order: 0)]
public sealed class RefreshDataAction : ViewModels.Actions.RefreshDataAction {
    /// <summary>
    /// Passes every dependency straight to the base class.
    /// </summary>
    public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) {
    }
}
