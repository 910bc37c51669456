/*
 * Pastes clipboard contents into the to-do list grid as a ribbon item under the paste split
 * button. The clipboard handling comes from PasteActionBase, typed to to-do list rows and their
 * clipboard model. This class adds a fixed alert title and one more reason that keeps the item
 * disabled.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Security.ToDoList;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
    /// <summary>
    /// Order 1 in the Edit group under the shared view id. AppearsOnContextMenu(false) keeps the
    /// item off the context menu, and PastePrivilege gates it by permission.
    /// </summary>
    [RibbonGroup(RibbonGroup.Edit, 1)]
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonItemParent(typeof(PasteParentSplitAction))]
    [RibbonGlyph("Paste", IconSize.Small)]
    [RibbonCaption("Paste")]
    [RibbonToolTip("Paste the clipboard contents into this grid.")]
    [RibbonKeyTip("V")]
    [AppearsOnContextMenu(false)]
    [Privilege(typeof(PastePrivilege))]
    public class PasteAction : PasteActionBase<TodoListItemViewModel, ToDoListClipboardModel>
    {
        public PasteAction(
            IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            IClipboardContext<TodoListItemViewModel, ToDoListClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClipboardManager clipboardManager) : base(clientEventBroker, resourceProvider, clipboardContext, securityProvider, productEditionProvider, clipboardManager)
        {
        }

        /// <summary>
        /// A fixed literal title for alerts raised by the base paste logic. PasteCellAction instead
        /// takes its title from resources.
        /// </summary>
        protected override string AlertTitle => "To Do List";

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // The base reasons are yielded first, so the editing reason always comes last.
                foreach (var returnValue in base.CanExecuteFailedReasons)
                {
                    yield return returnValue;
                }

                // Paste is refused unless this view's own scope is in edit mode. For example, if
                // the base checks find nothing wrong but the list is not being edited, this is the
                // only reason returned.
                if (!RibbonActionStateContext.MyScopeIsBeingEdited)
                {
                    yield return Resources.ToDoListPasteOnlyAvailableWhileEditing;
                }
            }
        }
    }
}
