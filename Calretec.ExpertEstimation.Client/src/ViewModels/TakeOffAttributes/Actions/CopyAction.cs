/*
 * Declares a ribbon copy command for take-off attribute views. The class adds no logic of its own:
 * it fixes the view-model and clipboard-model types of CopyActionBase, passes its four services to
 * that base, and uses attributes for ribbon placement and the privilege that gates the command.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetAttributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffAttributes.Actions
{
    /// <summary>
    /// The privilege type and the owner view identifier come only from these attributes, so
    /// changing the type or the GUID string changes which permission and which view the button is
    /// bound to.
    /// </summary>
    [Privilege(typeof(CopyTakeOffAttributesPrivilege))]
    [RibbonCaption("Copy")]
    [RibbonGlyph("Copy", IconSize.Size14)]
    [RibbonGroup(RibbonGroup.Clipboard, 3)]
    [RibbonOwnerViewId("8C2AF6AC-9AE8-436B-951E-189A608EAE42")]
    [RibbonKeyTip("C")]
    [RibbonToolTip("Copy the selected cells to the clipboard.")]
    public class CopyAction : CopyActionBase<TakeOffAttributeViewModel, TakeOffAttributeClipboardModel>, IButtonAction, IRibbonAction
    {
        /// <summary>
        /// All four dependencies go unchanged to the base constructor, and the clipboard context
        /// must use the same two type arguments the class passes to CopyActionBase.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker,
            IClipboardContext<TakeOffAttributeViewModel, TakeOffAttributeClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
