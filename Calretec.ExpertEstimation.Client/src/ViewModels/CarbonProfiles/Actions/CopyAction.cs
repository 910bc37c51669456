/*
 * Declares the copy action for carbon profile items. It adds no logic of its own and takes all
 * copying behavior from CopyActionBase, bound to the carbon profile item view model and clipboard
 * model types, while its attributes set its ribbon placement, owning view and required privilege.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security.Carbon.CarbonProfiles;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;


namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Actions
{
    /// <summary>
    /// The two RibbonGroup values are OR-ed as integers and cast back to RibbonGroup, so one
    /// attribute carries both groups.
    /// </summary>
    [RibbonGroup((RibbonGroup)((int)RibbonGroup.DataItemEditing | (int)RibbonGroup.HomeClipboard), 10)]
    [RibbonOwnerViewId("A141DF3F-BFB4-47FF-ADA4-B49F1EB7E874")]
    [Privilege(typeof(CopyCarbonProfilePrivilege))]
    public class CopyAction : CopyActionBase<CarbonProfileItemViewModel, CarbonProfilesClipboardModel>
    {
        /// <summary>
        /// Only forwards the injected dependencies to the base class, so a change to copy behavior
        /// belongs in CopyActionBase.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<CarbonProfileItemViewModel, CarbonProfilesClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
