/*
 * Lets a grid's current selection be copied to the clipboard. The selection arrives through
 * Handle, is kept in _selectedItems, and that same array later feeds both the can-execute reasons
 * and the copy. OnExecute hands the array unchanged to the clipboard context. SetLockScope passes
 * the lock scope on to the clipboard context as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Copies the grid's selected items to the clipboard through the grid's clipboard context.
    /// The selection comes from the grid's SelectionChangedClientMessage; copying reads only, so
    /// it is allowed on read-only items.
    /// </summary>
    public abstract class CopyActionBase<TItemViewModel, TClipboardModel> : ReadyAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<TItemViewModel>>
    {
        /// <summary>
        /// Starts as an empty array rather than null, so that before any selection message the Any
        /// check reports "No item is selected." and Copy gets an empty array.
        /// </summary>
        private TItemViewModel[] _selectedItems = Array.Empty<TItemViewModel>();

        protected CopyActionBase(
            IClientEventBroker clientEventBroker,
            IClipboardContext<TItemViewModel, TClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            ClipboardContext = clipboardContext;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected IClipboardContext<TItemViewModel, TClipboardModel> ClipboardContext { get; }

        protected TItemViewModel[] SelectedItems => _selectedItems;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // The base class's reasons are yielded first, so the selection reason always comes
                // after them.
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (!_selectedItems.Any())
                {
                    yield return "No item is selected.";
                }
            }
        }

        /// <summary>
        /// The clipboard context takes the action's scope, so it asks this screen's grid.
        /// </summary>
        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            ClipboardContext.SetLockScope(lockScope);
        }

        public void Handle(SelectionChangedClientMessage<TItemViewModel> message)
        {
            // The new selection replaces the old one instead of merging with it;
            // NotifyCanExecuteChanged then makes the no-selection reason be checked again.
            _selectedItems = message.SelectedItems;
            NotifyCanExecuteChanged();
        }

        public override void OnExecute()
        {
            // Copies the items from the latest selection message; nothing is read again from the
            // grid here.
            ClipboardContext.Copy(_selectedItems);
        }
    }
}
