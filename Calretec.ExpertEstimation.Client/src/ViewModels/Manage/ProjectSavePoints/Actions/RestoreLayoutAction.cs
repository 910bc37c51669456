/*
 * Ribbon entry that reuses the shared restore-layout command for the SavePoints view, placing it
 * at position 3 of the SavePoints layout group with its own caption, tooltip, glyph and key tip
 * RL.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Manage.ProjectSavePoints.Actions
{
    [RibbonGroup(RibbonGroup.Project_SavePoints_Layout, 3)]
    [RibbonKeyTip("RL")]
    [RibbonOwnerViewId("907EDEAC-11D8-47BB-90C0-649A44B1BA0B")]
    [RibbonToolTip("Restore the SavePoints layout.")]
    [RibbonCaption("Restore Layout")]
    [RibbonGlyph("RestoreLayout", IconSize.Size14)]
    public class RestoreLayoutAction : RestoreLayoutActionBase
    {
        /// <summary>
        /// Unlike the other SavePoints entries it also takes a grid layout manager, which is passed
        /// with the event broker, security provider and edition provider straight to the base
        /// class.
        /// </summary>
        public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
        {
        }
    }
}
