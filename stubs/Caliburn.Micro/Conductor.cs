// Stands in for Caliburn.Micro's conductors: ConductorBase<T>, Conductor<T> (one item, activated with the
// conductor and closed when replaced) and Conductor<T>.Collection.OneActive (a list of items of which one is
// active; switching deactivates the previous one, closing one removes it and activates a neighbour).
// Items become children (their Parent is the conductor); an active conductor activates its active item,
// deactivating or closing it deactivates or closes its items. Closing an item asks the item's guard first.
// The 3.x members (ActivateItem, DeactivateItem, CanClose(callback)) start the 4.x async ones.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public abstract class ConductorBase<T> : Screen, IConductor where T : class
    {
        public abstract Task ActivateItemAsync(T item, CancellationToken cancellationToken = default(CancellationToken));

        public abstract Task DeactivateItemAsync(T item, bool close, CancellationToken cancellationToken = default(CancellationToken));

        public virtual void ActivateItem(T item)
        {
            TaskRunner.Observe(ActivateItemAsync(item));
        }

        public virtual void DeactivateItem(T item, bool close)
        {
            TaskRunner.Observe(DeactivateItemAsync(item, close));
        }

        void IConductor.ActivateItem(object item) => ActivateItem((T)item);

        void IConductor.DeactivateItem(object item, bool close) => DeactivateItem((T)item, close);

        Task IConductor.ActivateItemAsync(object item, CancellationToken cancellationToken) => ActivateItemAsync((T)item, cancellationToken);

        Task IConductor.DeactivateItemAsync(object item, bool close, CancellationToken cancellationToken) => DeactivateItemAsync((T)item, close, cancellationToken);

        /// <summary>Makes the item a child of this conductor.</summary>
        private protected virtual T EnsureItem(T newItem)
        {
            if (newItem is IChild child && !ReferenceEquals(child.Parent, this))
            {
                child.Parent = this;
            }

            return newItem;
        }

        private protected static Task ActivateAsync(object item, CancellationToken cancellationToken)
        {
            return item is IActivate activate ? activate.ActivateAsync(cancellationToken) : TaskRunner.Completed;
        }

        private protected static Task DeactivateAsync(object item, bool close, CancellationToken cancellationToken)
        {
            return item is IDeactivate deactivate ? deactivate.DeactivateAsync(close, cancellationToken) : TaskRunner.Completed;
        }

        private protected static Task<bool> CanCloseAsync(object item, CancellationToken cancellationToken)
        {
            return item is IGuardClose guard ? guard.CanCloseAsync(cancellationToken) : Task.FromResult(true);
        }

        /// <summary>Asks every item in turn; true only when all may close.</summary>
        private protected static async Task<bool> AllCanCloseAsync(IEnumerable<T> items, CancellationToken cancellationToken)
        {
            foreach (var item in items.ToList())
            {
                if (!await CanCloseAsync(item, cancellationToken))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Calls back with the outcome of the guard work once it ends.</summary>
        private protected static void Answer(Task<bool> guard, Action<bool> callback)
        {
            if (guard.IsCompleted)
            {
                callback(guard.Result);
                return;
            }

            var scheduler = SynchronizationContext.Current != null
                ? TaskScheduler.FromCurrentSynchronizationContext()
                : TaskScheduler.Default;
            guard.ContinueWith(t => callback(!t.IsFaulted && !t.IsCanceled && t.Result), scheduler);
        }
    }

    /// <summary>A conductor whose one active item shows.</summary>
    public abstract class ConductorBaseWithActiveItem<T> : ConductorBase<T> where T : class
    {
        private T _activeItem;

        public T ActiveItem
        {
            get => _activeItem;
            set => ActivateItem(value);
        }

        /// <summary>Deactivates (or closes) the active item and makes the new one active, activating it
        /// when this conductor is active.</summary>
        protected virtual async Task ChangeActiveItemAsync(T newItem, bool closePrevious, CancellationToken cancellationToken = default(CancellationToken))
        {
            await DeactivateAsync(_activeItem, closePrevious, cancellationToken);
            newItem = EnsureItem(newItem);
            _activeItem = newItem;
            NotifyOfPropertyChange(nameof(ActiveItem));
            if (IsActive)
            {
                await ActivateAsync(newItem, cancellationToken);
            }
        }
    }

    public partial class Conductor<T> : ConductorBaseWithActiveItem<T> where T : class
    {
        /// <summary>Replaces the active item, closing the previous one if its guard allows.</summary>
        public override async Task ActivateItemAsync(T item, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (item != null && item.Equals(ActiveItem))
            {
                if (IsActive)
                {
                    await ActivateAsync(item, cancellationToken);
                }

                return;
            }

            if (await CanCloseAsync(ActiveItem, cancellationToken))
            {
                await ChangeActiveItemAsync(item, true, cancellationToken);
            }
        }

        public override async Task DeactivateItemAsync(T item, bool close, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (item == null || !item.Equals(ActiveItem))
            {
                return;
            }

            if (!close)
            {
                await DeactivateAsync(item, false, cancellationToken);
                return;
            }

            if (await CanCloseAsync(item, cancellationToken))
            {
                await ChangeActiveItemAsync(default(T), true, cancellationToken);
            }
        }

        /// <summary>The conductor may close when its active item may.</summary>
        public override void CanClose(Action<bool> callback)
        {
            Answer(CanCloseAsync(ActiveItem, CancellationToken.None), callback);
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            return ActivateAsync(ActiveItem, cancellationToken);
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            return DeactivateAsync(ActiveItem, close, cancellationToken);
        }
    }

    public partial class Conductor<T>
    {
        public partial class Collection
        {
            /// <summary>Conducts a list of items of which one is active at a time.</summary>
            public class OneActive : ConductorBaseWithActiveItem<T>
            {
                private readonly BindableCollection<T> _items = new BindableCollection<T>();

                public OneActive()
                {
                    _items.CollectionChanged += OnItemsChanged;
                }

                public IObservableCollection<T> Items => _items;

                /// <summary>Makes the item active (adding it to Items); the previous one is deactivated, not closed.</summary>
                public override async Task ActivateItemAsync(T item, CancellationToken cancellationToken = default(CancellationToken))
                {
                    if (item != null && item.Equals(ActiveItem))
                    {
                        if (IsActive)
                        {
                            await ActivateAsync(item, cancellationToken);
                        }

                        return;
                    }

                    await ChangeActiveItemAsync(item, false, cancellationToken);
                }

                /// <summary>Deactivates the item, or closes it when its guard allows: it leaves Items and a
                /// neighbour becomes active when it was the active one.</summary>
                public override async Task DeactivateItemAsync(T item, bool close, CancellationToken cancellationToken = default(CancellationToken))
                {
                    if (item == null)
                    {
                        return;
                    }

                    if (!close)
                    {
                        await DeactivateAsync(item, false, cancellationToken);
                        return;
                    }

                    if (!await CanCloseAsync(item, cancellationToken))
                    {
                        return;
                    }

                    if (item.Equals(ActiveItem))
                    {
                        var index = _items.IndexOf(item);
                        var next = DetermineNextItemToActivate(_items, index);
                        await ChangeActiveItemAsync(next, true, cancellationToken);
                    }
                    else
                    {
                        await DeactivateAsync(item, true, cancellationToken);
                    }

                    _items.Remove(item);
                }

                /// <summary>The item after the closed one, else the one before it, else none.</summary>
                private protected virtual T DetermineNextItemToActivate(IList<T> list, int lastIndex)
                {
                    if (lastIndex + 1 < list.Count)
                    {
                        return list[lastIndex + 1];
                    }

                    return lastIndex > 0 ? list[lastIndex - 1] : default(T);
                }

                /// <summary>The conductor may close when every item may.</summary>
                public override void CanClose(Action<bool> callback)
                {
                    Answer(AllCanCloseAsync(_items, CancellationToken.None), callback);
                }

                protected override async Task ChangeActiveItemAsync(T newItem, bool closePrevious, CancellationToken cancellationToken = default(CancellationToken))
                {
                    if (newItem != null && !_items.Contains(newItem))
                    {
                        _items.Add(newItem);
                    }

                    await base.ChangeActiveItemAsync(newItem, closePrevious, cancellationToken);
                }

                protected override Task OnActivateAsync(CancellationToken cancellationToken)
                {
                    return ActivateAsync(ActiveItem, cancellationToken);
                }

                protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
                {
                    if (!close)
                    {
                        await DeactivateAsync(ActiveItem, false, cancellationToken);
                        return;
                    }

                    foreach (var item in _items.ToList())
                    {
                        await DeactivateAsync(item, true, cancellationToken);
                    }

                    _items.Clear();
                }

                private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
                {
                    if (e.NewItems != null)
                    {
                        foreach (var item in e.NewItems.OfType<T>())
                        {
                            EnsureItem(item);
                        }
                    }

                    if (e.OldItems != null)
                    {
                        foreach (var child in e.OldItems.OfType<IChild>())
                        {
                            if (ReferenceEquals(child.Parent, this))
                            {
                                child.Parent = null;
                            }
                        }
                    }
                }
            }
        }
    }
}
