/*
 * Supplies the restore-layout ribbon entry for the independent subcontractor comparison view, at
 * index 1 of the SubcontractorComparisonIndependentSettings group. Its caption, tooltip, glyph
 * name and key tip are set through attributes on this class rather than in the base. The text is
 * identical to the resource calculation templates version, so editing one does not update the
 * other. Resetting is done by RestoreLayoutActionBase.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which resets to the default layout
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentSettings, 1)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    [RibbonCaption("Restore Layout")]
    [RibbonToolTip("Restore the cost estimate layout.")]
    [RibbonGlyph("RestoreLayout", IconSize.All)]
    [RibbonKeyTip("RL")]
    public class RestoreLayoutAction : RestoreLayoutActionBase
    {
        /// <summary>
        /// Passes the grid layout manager to the base along with the event broker, security
        /// provider and edition provider.
        /// </summary>
        public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
        {
        }
    }
}
