/*
 * Keeps the current selection of T items and calls the derived RefreshData to update the editor
 * only while the pane is displayed. Selection messages replace the item snapshot under a lock, and
 * property changes on the held items schedule refreshes on the thread pool. Read-only state
 * combines local flags, usability data and two answers fetched by publishing client requests on
 * every read. Nothing refreshes until DisplayPropertiesPane has been called, and Dispose detaches
 * the item-change handler.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane
{
    /// <summary>
    /// One item's change of a single property, with both values boxed as object.
    /// </summary>
    public class SinglePropertyUpdate<T>
    {
        public SinglePropertyUpdate(T item, object previousValue, object newValue)
        {
            Item = item;
            PreviousValue = previousValue;
            NewValue = newValue;
        }

        public T Item { get; private set; }
        public object PreviousValue { get; private set; }
        public object NewValue { get; private set; }
    }

    /// <summary>
    /// Groups the per-item changes of the property named by PropertyName.
    /// </summary>
    public class UpdateRequiredEventArgs<T> : EventArgs
    {
        public UpdateRequiredEventArgs(string propertyName, IList<SinglePropertyUpdate<T>> updates)
        {
            PropertyName = propertyName;
            Updates = updates;
        }

        public string PropertyName { get; private set; }
        public IList<SinglePropertyUpdate<T>> Updates { get; private set; }
    }

    /// <summary>
    /// Base for property editors that follow the selection of T items. They refresh only while the
    /// pane is displayed.
    /// </summary>
    public abstract class PropertiesViewModelBase<T> : PropertyChangedBaseEx, IPropertiesPaneViewModel, IHandle<SelectionChangedClientMessage<T>>, IHandle<FocusedItemChangedClientMessage<T>>, IHandle<ItemsRefreshedClientMessage>, IHandle<ViewModelReadOnlyChangedClientMessage>, IHandle<UsabilityUpdatedClientMessage>, IHandle<SecurityUpdatedClientMessage>
        where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Taken only by ReplaceItemsAndSignalRefresh, which also calls SignalRefresh while holding
        /// it, so RefreshData runs inside the lock on that path but not on the thread-pool path.
        /// </summary>
        private readonly object _itemsLock = new object();
        /// <summary>
        /// Its ItemChanged event is what turns property changes on selected items into refreshes.
        /// </summary>
        private readonly BindableCollectionEx<T> _items = new BindableCollectionEx<T>(true);
        /// <summary>
        /// Snapshot exposed as Items. It is replaced whole under the lock, so readers never see a
        /// half-built list.
        /// </summary>
        private T[] _viewModelItems = Array.Empty<T>();

        private bool _isReadOnly;
        protected readonly IClientEventBroker ClientEventBroker;

        protected PropertiesViewModelBase(Guid lockScope, IClientEventBroker clientEventBroker)
        {
            ClientEventBroker = clientEventBroker;
            LockScope = lockScope;

            // Removed again in Dispose.
            _items.ItemChanged += RefreshOnItemChanges;
        }

        protected IReadOnlyCollection<T> Items => _viewModelItems;
        public Guid LockScope { get; private set; }

        /// <summary>
        /// Only later privilege and edition requests use the new scope; no notification or refresh
        /// is raised here.
        /// </summary>
        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public bool IsProjectLocked { get; set; }
        public bool IsProjectOpenedReadOnly { get; set; }
        public bool IsReadOnlyEdition { get; set; }

        /// <summary>
        /// Each read publishes a new request. The result is not cached.
        /// </summary>
        public bool PrivilegeResultDisallowed
        {
            get
            {
                // The answer is read back from the request object after the publish returns.
                var request = new GetPrivilegeResultDisallowedClientRequest(LockScope);
                ClientEventBroker.PublishClientRequest(request);

                return request.PrivilegeResultDisallowed;
            }
        }

        /// <summary>
        /// Starts false, so selection changes before the first display store items without calling
        /// RefreshData.
        /// </summary>
        private bool _isDisplayed;

        /// <summary>
        /// Refreshes while hidden are dropped, so showing the pane refreshes at once to catch up.
        /// </summary>
        public void DisplayPropertiesPane()
        {
            _isDisplayed = true;
            SignalRefresh();
        }

        public void HidePropertiesPane()
        {
            // The items are kept, and later selection messages still replace them; only
            // RefreshData is skipped.
            _isDisplayed = false;
        }

        public virtual bool CanEdit => !IsReadOnly;

        public virtual bool IsReadOnly
        {
            // Read-only if any source says so. The setter only changes the local flag and cannot
            // clear the others.
            get => IsProjectLocked || IsProjectOpenedReadOnly || IsReadOnlyEdition || PrivilegeResultDisallowed || IsReadOnlyByLicencedProductEdition || _isReadOnly;
            set
            {
                // Notifies even when the value is unchanged.
                _isReadOnly = value;
                NotifyOfPropertyChange(() => IsReadOnly);
                NotifyOfPropertyChange(() => CanEdit);
            }
        }

        public bool IsReadOnlyByLicencedProductEdition
        {
            get
            {
                var request = new GetIsReadOnlyByLicencedProductEditionClientRequest(LockScope);
                ClientEventBroker.PublishClientRequest(request);

                return request.IsReadOnlyByLicencedProductEdition;
            }
        }

        public virtual bool IsDynamic => false;
        public abstract IList<Guid> Ids { get; }

        /// <summary>
        /// Item changes refresh on a thread-pool thread, so RefreshData can run off the UI thread.
        /// </summary>
        private void RefreshOnItemChanges(object sender, NotifyCollectionItemChangeEventArgs<T> e) => Task.Run(SignalRefresh);

        /// <summary>
        /// Selecting [A, B] and then [A, B] again returns early; selecting [B, A] rebuilds the
        /// list, because SequenceEqual compares order.
        /// </summary>
        private void ReplaceItemsAndSignalRefresh(IReadOnlyCollection<T> newItems)
        {
            lock (_itemsLock)
            {
                // The same items in the same order cause no refresh.
                if (_items.SequenceEqual(newItems))
                    return;

                _items.UpdateWithoutNotifying(items =>
                {
                    items.Clear();
                    items.AddRange(newItems);
                });

                // The array is built after the collection is rebuilt, so Items switches from the
                // old list to the new one in a single assignment.
                _viewModelItems = _items.ToArray();

                SignalRefresh();
            }
        }

        protected void SignalRefresh()
        {
            // Every refresh path ends here, so a hidden pane drops the refresh rather than
            // queueing it.
            if (_isDisplayed)
                RefreshData();
        }

        protected abstract void RefreshData();

        public virtual void Dispose()
        {
            // Unsubscribing before clearing means later item changes no longer schedule refreshes.
            // The Items snapshot is left as it was.
            _items.ItemChanged -= RefreshOnItemChanges;
            _items.Clear();
        }

        /// <summary>
        /// Virtual, so derived editors can filter or transform the selection before it replaces the
        /// items.
        /// </summary>
        public virtual void Handle(SelectionChangedClientMessage<T> clientMessage) => ReplaceItemsAndSignalRefresh(clientMessage.SelectedItems);

        public void Handle(ItemsRefreshedClientMessage clientMessage) => SignalRefresh();

        /// <summary>
        /// Focus changes are ignored; only the selection sets the items.
        /// </summary>
        public void Handle(FocusedItemChangedClientMessage<T> clientMessage)
        {
        }

        public void Handle(ViewModelReadOnlyChangedClientMessage clientMessage)
        {
            // Sets only the local flag, so clearing it leaves the project, edition, privilege and
            // licence sources in force.
            IsReadOnly = clientMessage.IsReadOnly;
            SignalRefresh();
        }

        public virtual void Handle(UsabilityUpdatedClientMessage message)
        {
            // IsProjectOpenedReadOnly is not changed by this message. Both notifications follow
            // the two assignments, so bindings read the combined state once.
            IsProjectLocked = message.IsProjectLocked;
            IsReadOnlyEdition = message.Edition.IsReadOnlyEdition();

            NotifyOfPropertyChange(() => IsReadOnly);
            NotifyOfPropertyChange(() => CanEdit);
        }

        public virtual void Handle(SecurityUpdatedClientMessage message)
        {
            // The message's contents are not used; the notifications make bindings read IsReadOnly
            // again, which publishes new privilege and licence requests.
            NotifyOfPropertyChange(() => IsReadOnly);
            NotifyOfPropertyChange(() => CanEdit);
        }
    }
}
