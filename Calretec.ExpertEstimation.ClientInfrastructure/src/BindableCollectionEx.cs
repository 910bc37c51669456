/*
 * Keeps an observable list hooked to its items: every item added gets a PropertyChanged handler
 * that is re-raised as the ItemChanged event, and every item removed loses it. When the flag
 * passed to the constructor is true and T implements IHandle, each item is also subscribed through
 * the client event broker tracker in the current lifetime scope, and unsubscribed when it leaves.
 * All hooking flows through OnCollectionChanged, so every add, remove, replace, move or reset
 * keeps the handlers in step. The finalizer and ClearItemsBase unhook whatever items remain.
 */
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// Represents dynamic data collections that provide notifications when items get added, removed, or when the whole list is refreshed when used in Xaml.
    /// </summary>
    public class BindableCollectionEx<T> : BindableCollection<T> where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Taken only by ReplaceWith, so it serialises concurrent ReplaceWith calls and nothing
        /// else.
        /// </summary>
        private readonly object _lock = new object();

        private readonly bool _manageHandleDependencies;
        /// <summary>
        /// Null until ManageHandleSubscriptions first runs, then caches whether T is assignable to
        /// IHandle.
        /// </summary>
        private bool? _hasHandles;
        private IClientEventBrokerSubscriptionTracker _clientEventBrokerSubscriptionTracker;
        private ILifetimeReference _lifetimeReference;

        public event EventHandler<NotifyCollectionItemChangeEventArgs<T>> ItemChanged;

        /// <summary>
        /// Initializes a new instance of the BindableCollectionEx class.
        /// </summary>
        public BindableCollectionEx(bool manageHandleDependencies = true)
        {
            _manageHandleDependencies = manageHandleDependencies;
            SetHandleDependencies();
        }

        private void SetHandleDependencies()
        {
            if (ManageHandleSubscriptions)
            {
                _clientEventBrokerSubscriptionTracker = IoC.Container.Resolve<IClientEventBrokerSubscriptionTracker>();
                _lifetimeReference = IoC.Container.Resolve<ILifetimeReference>();
            }
        }

        /// <summary>
        /// Initializes a new instance of the BindableCollectionEx class.
        /// </summary>
        public BindableCollectionEx(IEnumerable<T> collection, bool manageHandleDependencies = true) : base(collection)
        {
            _manageHandleDependencies = manageHandleDependencies;
            SetHandleDependencies();
            // The base constructor copies the initial items without raising CollectionChanged, so
            // they are hooked here explicitly.
            Subscribe(this);
        }

        ~BindableCollectionEx()
        {
            // A constructor that failed to resolve the tracker left nothing hooked.
            if (ManageHandleSubscriptions && (_clientEventBrokerSubscriptionTracker == null || _lifetimeReference == null))
                return;

            // Unhooks every item still held, so they stop referencing this collection's handler
            // and the tracker.
            Unsubscribe(this);
        }

        private bool ManageHandleSubscriptions
        {
            get
            {
                if (_hasHandles == null)
                {
                    // Checked once per instance, since the reflection result cannot change for a
                    // given T.
                    _hasHandles = typeof(T).IsAssignableTo<IHandle>();
                }

                return _manageHandleDependencies && _hasHandles!.Value;
            }
        }

        /// <summary>
        /// Applies removals, followed by additions to the collection
        /// </summary>
        public void RemoveAdd(IEnumerable<T> toRemove, IEnumerable<T> toAdd)
        {
            // Removals run first, so an item in both sequences ends up present, appended at the
            // end.
            RemoveRange(toRemove);
            AddRange(toAdd);
        }

        protected override void ClearItemsBase()
        {
            // Items are unhooked before the base empties the list; the Reset that follows
            // re-subscribes an empty list, which is a no-op.
            Unsubscribe(this);
            base.ClearItemsBase();
        }

        /// <summary>
        /// Executes RemoveAll().
        /// </summary>
        public void Clear()
        {
            // Hides the base Clear: called through this type it removes items through RemoveRange,
            // but through a base-typed reference it still goes through ClearItemsBase.
            RemoveAll();
        }

        /// <summary>
        /// Removes all items.
        /// </summary>
        public void RemoveAll()
        {
            // Copies to an array first, so RemoveRange never enumerates the list it is removing
            // from.
            RemoveRange(this.ToArray());
        }

        public override void AddRange(IEnumerable<T> items)
        {
            // Empty input never reaches the base; a lazy sequence is enumerated again by the base,
            // so it must yield the same items both times.
            if (items.Any())
            {
                base.AddRange(items);
            }
        }

        /// <summary>
        /// Clears all items and replaces them with the given collection of items.
        /// </summary>
        public void ReplaceWith(IEnumerable<T> items)
        {
            lock (_lock)
            {
                RemoveAll();
                AddRange(items);
            }
        }

        public override void RemoveRange(IEnumerable<T> items)
        {
            if (items.Any())
            {
                base.RemoveRange(items);
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // A Reset carries no item lists, so all current items are re-hooked; Subscribe
            // detaches first, so items already hooked get no second handler.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                Subscribe(this);
            }
            else
            {
                // For a Move both lists hold the same item, which is unhooked and then hooked
                // again.
                Unsubscribe(e.OldItems);
                Subscribe(e.NewItems);
            }

            base.OnCollectionChanged(e);
        }

        private void Subscribe(IEnumerable items)
        {
            if (items == null)
                return;

            foreach (var item in items.OfType<T>())
                Subscribe(item);
        }

        private void Subscribe(T item)
        {
            if (item != null)
            {
                // Removing before adding keeps at most one handler per item, however often it is
                // subscribed.
                item.PropertyChanged -= ItemPropertyChanged;
                item.PropertyChanged += ItemPropertyChanged;

                if (ManageHandleSubscriptions)
                {
                    // Untracking first keeps the same idempotence for the broker subscription.
                    _clientEventBrokerSubscriptionTracker.UnsubscribeAndUntrack(_lifetimeReference.LifetimeScope, item as IHandle);
                    _clientEventBrokerSubscriptionTracker.SubscribeAndTrack(_lifetimeReference.LifetimeScope, item as IHandle);
                }
            }
        }


        private void Unsubscribe(IEnumerable items)
        {
            if (items == null)
                return;

            foreach (var item in items.OfType<T>())
                Unsubscribe(item);
        }

        private void Unsubscribe(T item)
        {
            if (item != null)
            {
                item.PropertyChanged -= ItemPropertyChanged;

                if (ManageHandleSubscriptions)
                {
                    _clientEventBrokerSubscriptionTracker.UnsubscribeAndUntrack(_lifetimeReference.LifetimeScope, item as IHandle);
                }
            }
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is always an item this collection hooked, so the cast to T holds.
            OnItemChanged((T)sender, e.PropertyName);
        }

        private void OnItemChanged(T item, string propertyName)
        {
            // While IsNotifying is false, item changes are dropped, not queued.
            if (IsNotifying)
                ItemChanged?.Invoke(this, new NotifyCollectionItemChangeEventArgs<T>(item, propertyName));
        }
    }
}
