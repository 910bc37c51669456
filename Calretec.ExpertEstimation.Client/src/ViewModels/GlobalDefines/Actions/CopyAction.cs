/*
 * Declares the Copy command for the global-defines view by fixing the generic copy base to
 * global-define view models and their list clipboard model. The class adds no logic of its own, so
 * any copy behaviour comes from the base class. Its attributes describe how the command shows in
 * the ribbon and which privilege it requires.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.GlobalDefines;

namespace Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines.Actions
{
    /// <summary>
    /// The attributes place the button third in the ribbon's Clipboard group under the given owner
    /// view ID, keep it off the context menu, and tie it to CopyGlobalDefinesPrivilege.
    /// </summary>
    [RibbonKeyTip("C")]
    [RibbonOwnerViewId("F9AEDE59-095C-40D9-980D-6432C37F9B7A")]
    [RibbonGroup(RibbonGroup.Clipboard, 3)]
    [RibbonToolTip("Copy the selected cells to the clipboard.")]
    [RibbonCaption("Copy")]
    [AppearsOnContextMenu(false)]
    [Privilege(typeof(CopyGlobalDefinesPrivilege))]
    [RibbonGlyph("Copy", ClientInfrastructure.Content.IconSize._14x14)]
    public class CopyAction : CopyActionBase<GlobalDefineViewModel, GlobalDefineListClipboardModel>, IButtonAction, IRibbonAction
    {
        /// <summary>
        /// Passes all four dependencies to the base constructor unchanged and does nothing else.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker,
            IClipboardContext<GlobalDefineViewModel, GlobalDefineListClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, clipboardContext,
            securityProvider, productEditionProvider)
        {
        }
    }
}
