/*
 * Quotation comparison variant of the restore layout action. The ribbon key tip, glyph, tooltip
 * and caption are declared here, while all behaviour is inherited from RestoreLayoutActionBase,
 * since the class has no members of its own.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison;

[RibbonKeyTip("RL")]
[RibbonGlyph(nameof(ViewResources.RestoreLayout))]
[RibbonGroup(RibbonGroup.QuotationComparisonDefinesLayout, 1)]
[RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
[RibbonToolTip("Restore the cost estimate layout.")]
[RibbonCaption("Restore Layout")]
public class RestoreLayoutAction : RestoreLayoutActionBase
{
    /// <summary>
    /// Passes the grid layout manager, broker and both providers to the base in the declared order.
    /// </summary>
    public RestoreLayoutAction(
        IClientEventBroker clientEventBroker,
        IGridLayoutManager gridLayoutManager,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider) : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
    {
    }
}
