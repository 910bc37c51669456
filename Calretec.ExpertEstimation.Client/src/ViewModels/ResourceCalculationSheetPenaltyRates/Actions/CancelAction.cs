/*
 * The Cancel ribbon button for the penalty rate sheet. All of its behaviour comes from
 * CancelEditActionBase; this class only supplies the ribbon group position, caption, glyph, key
 * tip and the owner view id that attaches it to the view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    [RibbonToolTip("Cancel editing and return the item to its previous state.")]
    [RibbonCaption("Cancel")]
    [RibbonGlyph("Cancel", IconSize.Size14x14)]
    [RibbonGroup(RibbonGroup.EditActions, 1)]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    [RibbonKeyTip("Q")]
    public class CancelAction : ClientInfrastructure.Actions.CancelEditActionBase, IButtonAction
    {
        /// <summary>
        /// Passes its dependencies to the base unchanged. Unlike Edit and Save, it carries no
        /// Privilege attribute and no shortcut.
        /// </summary>
        public CancelAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
