/*
 * Puts a Restore Layout command, with caption, tooltip, key tip and small glyph, on the direct
 * cost view's ribbon in the layout group. RestoreLayoutActionBase receives the grid layout manager
 * with the event broker, security and product edition providers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// Among the actions shown, only this one declares its own caption, tooltip, key tip and glyph
    /// through attributes.
    /// </summary>
    [RibbonCaption("Restore Layout")]
    [RibbonToolTip("Restore the cost estimate layout.")]
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewLayout, 1)]
    [RibbonKeyTip("RL")]
    [RibbonGlyph("RestoreLayout", ClientInfrastructure.Content.IconSize.Small)]
    public class RestoreLayoutAction : RestoreLayoutActionBase
    {
        /// <summary>
        /// The grid layout manager is the only dependency here that no other direct cost action in
        /// this set takes.
        /// </summary>
        public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
        { }
    }
}
