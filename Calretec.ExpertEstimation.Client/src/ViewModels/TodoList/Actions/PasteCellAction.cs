/*
 * Pastes a single cell's clipboard value into the to-do list grid, under the same paste split
 * button as PasteAction. The paste mechanics come from PasteCellActionBase. This class sets the
 * alert title from resources and adds the rule that the view's scope must be in edit mode.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using System.Collections.Generic;
    using Features.CopyPaste;
    using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
    using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.Security;
    using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
    using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
    using Calretec.ExpertEstimation.Client.Providers;
    using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
    using Calretec.ExpertEstimation.ClipboardModel;
    using Calretec.ExpertEstimation.Attributes;
    using Calretec.ExpertEstimation.Security.ToDoList;
    using Calretec.ExpertEstimation.Client.Properties;

    /// <summary>
    /// Order 2 in Edit places it after PasteAction's order 1. No caption, glyph or tooltip
    /// attributes are set here. PasteCellPrivilege gates it, and it stays off the context menu.
    /// </summary>
    [RibbonGroup(RibbonGroup.Edit, 2)]
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonItemParent(typeof(PasteParentSplitAction))]
    [AppearsOnContextMenu(false)]
    [Privilege(typeof(PasteCellPrivilege))]
    public class PasteCellAction : PasteCellActionBase<TodoListItemViewModel, ToDoListClipboardModel>
    {
        /// <summary>
        /// The clipboard context comes first here, unlike in PasteAction's constructor, because the
        /// arguments follow PasteCellActionBase's parameter order.
        /// </summary>
        public PasteCellAction(IClipboardContext<TodoListItemViewModel, ToDoListClipboardModel> clipboardContext,
            IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClipboardManager clipboardManager) : base(clipboardContext, clientEventBroker, resourceProvider,
            securityProvider, productEditionProvider, clipboardManager)
        {
        }

        protected override string AlertTitle => Calretec.ExpertEstimation.Client.Properties.Resources.ToDoList;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var returnValue in base.CanExecuteFailedReasons)
                {
                    yield return returnValue;
                }

                // Same condition as in PasteAction, but the reason text is the shared
                // infrastructure message rather than one specific to the to-do list.
                if (!RibbonActionStateContext.MyScopeIsBeingEdited)
                {
                    yield return ClientInfrastructure.Properties.Resources.ItemCurrentlyNotEditedError;
                }
            }
        }
    }
}
