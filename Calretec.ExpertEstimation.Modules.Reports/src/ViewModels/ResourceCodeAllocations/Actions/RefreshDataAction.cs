/*
 * Adds a refresh-data ribbon button for the resource code allocations view; all behaviour comes
 * from the shared refresh action base class.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceCodeAllocations.Actions
{
    /// <summary>
    /// This view id matches the one on the resource code allocations save action, so both actions
    /// appear on the same view, with refresh on the first line of the custom actions group.
    /// </summary>
    [RibbonOwnerViewId("2357210F-F509-4A77-A544-0DD33077EE2B")]
    [RibbonGroup(RibbonGroup.CUSTOM_ACTIONS, RibbonGroupLinePosition.FIRST)]
    public sealed class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Dependencies pass to the base unchanged.
        /// </summary>
        public RefreshDataAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider) { }
    }
}
