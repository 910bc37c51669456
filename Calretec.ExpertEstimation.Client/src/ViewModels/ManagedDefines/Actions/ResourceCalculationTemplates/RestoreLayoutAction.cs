/*
 * Supplies the restore-layout ribbon entry for the resource calculation templates view, at index 1
 * of the ResourceCalculationTemplatesSettings group. Unlike its siblings, it also fixes its
 * caption, tooltip, glyph name and key tip through attributes. To change the button's text or
 * icon, edit these attributes on the class. Resetting the layout is done by
 * RestoreLayoutActionBase.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which resets to the default layout
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesSettings, 1)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    [RibbonCaption("Restore Layout")]
    [RibbonToolTip("Restore the cost estimate layout.")]
    [RibbonGlyph("RestoreLayout", IconSize.All)]
    [RibbonKeyTip("RL")]
    public class RestoreLayoutAction : RestoreLayoutActionBase
    {
        /// <summary>
        /// The grid layout manager is the extra dependency this action needs. It goes to the base
        /// together with the event broker, security provider and edition provider.
        /// </summary>
        public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
        {
        }
    }
}
