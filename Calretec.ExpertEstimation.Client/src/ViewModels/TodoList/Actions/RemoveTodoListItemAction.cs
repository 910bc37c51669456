/*
 * Removes the rows currently selected in the to-do list grid. Handle receives each
 * SelectionChangedClientMessage, caches its array and asks for availability to be checked again.
 * OnExecute then gets the live row collection through GetLineItems and removes each cached row
 * from it. The action is blocked while no rows are selected, and also by the editing checks it
 * inherits.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Security.ToDoList;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
    [RibbonGroup(RibbonGroup.Update, 1)]
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [Shortcut(ModifierKeys.Control, Key.Delete)]
    [RibbonCaption("Remove Item")]
    [RibbonToolTip("Remove the selected item(s) from the list.")]
    [RibbonKeyTip("RE")]
    [RibbonGlyph("RemoveItem", IconSize.Small)]
    [AppearsOnContextMenu(false)]
    [Privilege(typeof(RemoveTodoItemPrivilege))]
    public class RemoveTodoListItemAction : TodoListItemActionBase, IHandle<SelectionChangedClientMessage<TodoListItemViewModel>>
    {
        /// <summary>
        /// Null until the first selection message arrives. Each message replaces the whole array;
        /// the array itself is never modified here.
        /// </summary>
        private TodoListItemViewModel[] _selectedItems;

        public RemoveTodoListItemAction(
            ISecurityProvider securityProvider,
            IClientEventBroker clientEventBroker,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, clientEventBroker, productEditionProvider)
        {
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var returnValue in base.CanExecuteFailedReasons)
                {
                    yield return returnValue;
                }

                // IsNullOrEmpty covers both the state before any selection message and an empty
                // selection.
                if (_selectedItems.IsNullOrEmpty())
                {
                    yield return Resources.NoToDoListItemsSelected;
                }
            }
        }

        protected override bool OnlyExecutesWhenInEditMode => true;

        public override void OnExecute()
        {
            var items = GetLineItems();

            // Each cached row is removed from the live collection, so a selection of three rows
            // means three Remove calls. ICollection.Remove returns false, rather than failing, for
            // a row that is no longer present.
            foreach (var item in _selectedItems)
            {
                items.Remove(item);
            }
        }
        
        public void Handle(SelectionChangedClientMessage<TodoListItemViewModel> clientMessage)
        {
            _selectedItems = clientMessage.SelectedItems;
            // Re-evaluates availability, so the no-selection reason appears or clears as the
            // selection changes.
            NotifyCanExecuteChanged();
        }
    }
}
