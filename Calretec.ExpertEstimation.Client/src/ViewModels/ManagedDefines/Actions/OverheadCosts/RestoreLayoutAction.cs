/*
 * Overhead cost defines variant of the restore layout action. The ribbon key tip, glyph, tooltip
 * and caption are declared here, while all behaviour comes from RestoreLayoutActionBase, since the
 * class has no members of its own.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts;

[RibbonKeyTip("RL")]
[RibbonGlyph(nameof(ViewResources.RestoreLayout))]
[RibbonGroup(RibbonGroup.OverheadCostsDefinesLayout, 1)]
[RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
[RibbonToolTip("Restore the cost estimate layout.")]
[RibbonCaption("Restore Layout")]
public class RestoreLayoutAction : RestoreLayoutActionBase
{
    /// <summary>
    /// Passes the grid layout manager to the base together with the broker and both providers, in
    /// the declared order.
    /// </summary>
    public RestoreLayoutAction(
        IClientEventBroker clientEventBroker,
        IGridLayoutManager gridLayoutManager,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider) : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
    {
    }
}
