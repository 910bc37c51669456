/*
 * The Edit ribbon button for the penalty rate sheet, which starts editing the selected item.
 * EditActionBase does the work. This class adds ribbon metadata, the owner view id and a Privilege
 * attribute that names the edit penalty rates privilege.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.PenaltyClassifications;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    [RibbonToolTip("Edit the currently-selected item.")]
    [Privilege(typeof(EditResourceCalculationSheetPenaltyRatesPrivilege))]
    [RibbonKeyTip("E")]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    [RibbonGroup(RibbonGroup.EditActions, 0)]
    [RibbonGlyph("Edit", IconSize.Size14x14)]
    [RibbonCaption("Edit")]
    public class EditAction : ClientInfrastructure.Actions.EditActionBase, IButtonAction
    {
        /// <summary>
        /// This is the only action in this folder whose constructor takes an IUserSettingsProvider,
        /// and it passes that provider straight to EditActionBase.
        /// </summary>
        public EditAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
        {
        }
    }
}
