/*
 * The Restore Layout ribbon button for the penalty rate sheet. RestoreLayoutActionBase does the
 * work, using the injected grid layout manager. This class supplies the caption, tooltip, glyph,
 * key tip, layout group position and owner view id.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    [RibbonToolTip("Restore the Penalty Rate Classifications layout.")]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    [RibbonGroup(RibbonGroup.LayoutActions, 1)]
    [RibbonGlyph("RestoreLayout", IconSize.Size14x14)]
    [RibbonKeyTip("RL")]
    [RibbonCaption("Restore Layout")]
    public class RestoreLayoutAction : RestoreLayoutActionBase, IButtonAction
    {
        /// <summary>
        /// This is the only action in this folder that receives an IGridLayoutManager, and it
        /// passes it straight to the base. It has no Privilege attribute and no shortcut.
        /// </summary>
        public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
        {
        }
    }

}
