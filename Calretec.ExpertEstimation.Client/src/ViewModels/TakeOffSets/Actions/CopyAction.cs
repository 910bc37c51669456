/*
 * Copy command for the take off sets view, configured entirely by attributes and generic
 * arguments. It carries no logic of its own. The copy behaviour comes from CopyActionBase, closed
 * over TakeOffSetItemViewModel rows and a TakeOffSetClipboardModel array as the clipboard payload.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Actions
{
    /// <summary>
    /// Two Privilege attributes are declared, for copying and for adding take off sets. The button
    /// sits in the Data ribbon group at position 1 and is kept off the context menu.
    /// </summary>
    [RibbonCaption("Copy")]
    [RibbonToolTip("Copy the selected cells to the clipboard.")]
    [RibbonKeyTip("C")]
    [RibbonOwnerViewId("02D0C62D-25E2-4387-8227-E5C052890B37")]
    [RibbonGlyph("Copy", IconSize.Size14)]
    [Privilege(typeof(CopyTakeOffSetPrivilege))]
    [Privilege(typeof(AddTakeOffSetPrivilege))]
    [AppearsOnContextMenu(false)]
    [RibbonGroup(RibbonGroup.Data, 1)]
    public class CopyAction : CopyActionBase<TakeOffSetItemViewModel, TakeOffSetClipboardModel[]>
    {
        /// <summary>
        /// Only passes the event broker, the typed clipboard context and the providers to the base
        /// class.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker,
            IClipboardContext<TakeOffSetItemViewModel, TakeOffSetClipboardModel[]> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
