/*
 * Binds the shared copy behaviour of CopyActionBase to to-do list item view models and their
 * clipboard model. It adds no logic of its own, and its attributes set where the action appears
 * and which privilege governs it.
 */
using System.ComponentModel.Composition;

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
using Calretec.ExpertEstimation.Security.ToDoList;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    /// <summary>
    /// Places the action in the CopyMove ribbon group of the view with this id, ties it to
    /// CopyTodoItemPrivilege, and keeps it off the context menu.
    /// </summary>
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGroup(RibbonGroup.CopyMove, 3)]
    [Calretec.ExpertEstimation.Attributes.PrivilegeAttribute(typeof(CopyTodoItemPrivilege))]
    [AppearsOnContextMenu(false)]
    public class CopyAction: CopyActionBase<TodoListItemViewModel, ToDoListClipboardModel>, IButtonAction, IRibbonAction
    {
        /// <summary>
        /// Hands all four dependencies to the base unchanged; the clipboard context's type
        /// arguments must match the base class's.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<TodoListItemViewModel, ToDoListClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base (clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
