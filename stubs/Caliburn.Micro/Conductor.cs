// Stands in for Caliburn.Micro 3.x's conductors: ConductorBase<T>, Conductor<T> (one item, activated with the
// conductor and closed when replaced) and Conductor<T>.Collection.OneActive (a list of items of which one is
// active; switching deactivates the previous one, closing one removes it and activates its left neighbour,
// else the next one). Items become children (their Parent is the conductor); an active conductor activates
// its active item, deactivating or closing it deactivates or closes its items. Closing an item asks the
// item's guard (CanClose) first, as Caliburn's default close strategy does.
// The product selector UI (003), written for 4.x, calls ActivateItemAsync and ChangeActiveItemAsync: they
// start ActivateItem and ChangeActiveItem.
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
        public abstract void ActivateItem(T item);

        public abstract void DeactivateItem(T item, bool close);

        public Task ActivateItemAsync(T item, CancellationToken cancellationToken = default(CancellationToken))
        {
            ActivateItem(item);
            return TaskRunner.Completed;
        }

        void IConductor.ActivateItem(object item) => ActivateItem((T)item);

        void IConductor.DeactivateItem(object item, bool close) => DeactivateItem((T)item, close);

        /// <summary>Makes the item a child of this conductor.</summary>
        protected virtual T EnsureItem(T newItem)
        {
            if (newItem is IChild child && !ReferenceEquals(child.Parent, this))
            {
                child.Parent = this;
            }

            return newItem;
        }

        private protected static void TryActivate(object item) => (item as IActivate)?.Activate();

        private protected static void TryDeactivate(object item, bool close) => (item as IDeactivate)?.Deactivate(close);

        /// <summary>Asks each item's guard in turn, then calls back whether all may close and which may.</summary>
        private protected static void AskGuards(IEnumerable<T> items, Action<bool, IEnumerable<T>> callback)
        {
            var pending = items.ToList();
            var closable = new List<T>();
            var all = true;

            void Next(int index)
            {
                if (index == pending.Count)
                {
                    callback(all, closable);
                    return;
                }

                if (!(pending[index] is IGuardClose guard))
                {
                    closable.Add(pending[index]);
                    Next(index + 1);
                    return;
                }

                guard.CanClose(canClose =>
                {
                    if (canClose)
                    {
                        closable.Add(pending[index]);
                    }

                    all &= canClose;
                    Next(index + 1);
                });
            }

            Next(0);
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
        protected virtual void ChangeActiveItem(T newItem, bool closePrevious)
        {
            TryDeactivate(_activeItem, closePrevious);
            newItem = EnsureItem(newItem);
            if (IsActive)
            {
                TryActivate(newItem);
            }

            _activeItem = newItem;
            NotifyOfPropertyChange(nameof(ActiveItem));
        }

        protected Task ChangeActiveItemAsync(T newItem, bool closePrevious, CancellationToken cancellationToken = default(CancellationToken))
        {
            ChangeActiveItem(newItem, closePrevious);
            return TaskRunner.Completed;
        }
    }

    public partial class Conductor<T> : ConductorBaseWithActiveItem<T> where T : class
    {
        /// <summary>Replaces the active item, closing the previous one if its guard allows.</summary>
        public override void ActivateItem(T item)
        {
            if (item != null && item.Equals(ActiveItem))
            {
                if (IsActive)
                {
                    TryActivate(item);
                }

                return;
            }

            AskGuards(new[] { ActiveItem }, (canClose, _) =>
            {
                if (canClose)
                {
                    ChangeActiveItem(item, true);
                }
            });
        }

        /// <summary>Deactivates (or closes) the active item if its guard allows; none is active then.</summary>
        public override void DeactivateItem(T item, bool close)
        {
            if (item == null || !item.Equals(ActiveItem))
            {
                return;
            }

            AskGuards(new[] { ActiveItem }, (canClose, _) =>
            {
                if (canClose)
                {
                    ChangeActiveItem(default(T), close);
                }
            });
        }

        /// <summary>The conductor may close when its active item may.</summary>
        public override void CanClose(Action<bool> callback)
        {
            AskGuards(new[] { ActiveItem }, (canClose, _) => callback(canClose));
        }

        protected override void OnActivate()
        {
            TryActivate(ActiveItem);
        }

        protected override void OnDeactivate(bool close)
        {
            TryDeactivate(ActiveItem, close);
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
                    _items.CollectionChanged += (_, e) =>
                    {
                        var added = e.Action == NotifyCollectionChangedAction.Reset ? _items.OfType<IChild>() : e.NewItems?.OfType<IChild>();
                        foreach (var child in added ?? Enumerable.Empty<IChild>())
                        {
                            child.Parent = this;
                        }
                    };
                }

                public IObservableCollection<T> Items => _items;

                /// <summary>Makes the item active (adding it to Items); the previous one is deactivated, not closed.</summary>
                public override void ActivateItem(T item)
                {
                    if (item != null && item.Equals(ActiveItem))
                    {
                        if (IsActive)
                        {
                            TryActivate(item);
                        }

                        return;
                    }

                    ChangeActiveItem(item, false);
                }

                /// <summary>Deactivates the item, or closes it when its guard allows: it leaves Items and a
                /// neighbour becomes active when it was the active one.</summary>
                public override void DeactivateItem(T item, bool close)
                {
                    if (item == null)
                    {
                        return;
                    }

                    if (!close)
                    {
                        TryDeactivate(item, false);
                        return;
                    }

                    AskGuards(new[] { item }, (canClose, _) =>
                    {
                        if (canClose)
                        {
                            CloseItemCore(item);
                        }
                    });
                }

                private void CloseItemCore(T item)
                {
                    if (item.Equals(ActiveItem))
                    {
                        ChangeActiveItem(DetermineNextItemToActivate(_items, _items.IndexOf(item)), true);
                    }
                    else
                    {
                        TryDeactivate(item, true);
                    }

                    _items.Remove(item);
                }

                /// <summary>The item before the closed one, else the one after it, else none.</summary>
                protected virtual T DetermineNextItemToActivate(IList<T> list, int lastIndex)
                {
                    var toRemoveAt = lastIndex - 1;
                    if (toRemoveAt == -1 && list.Count > 1)
                    {
                        return list[1];
                    }

                    return toRemoveAt > -1 && toRemoveAt < list.Count - 1 ? list[toRemoveAt] : default(T);
                }

                /// <summary>The conductor may close when every item may; those that may are closed even
                /// when another refuses.</summary>
                public override void CanClose(Action<bool> callback)
                {
                    AskGuards(_items, (canClose, closable) =>
                    {
                        if (!canClose && closable.Any())
                        {
                            if (closable.Contains(ActiveItem))
                            {
                                var list = _items.ToList();
                                var next = ActiveItem;
                                do
                                {
                                    var previous = next;
                                    next = DetermineNextItemToActivate(list, list.IndexOf(previous));
                                    list.Remove(previous);
                                }
                                while (closable.Contains(next));

                                var previousActive = ActiveItem;
                                ChangeActiveItem(next, true);
                                _items.Remove(previousActive);
                                closable = closable.Where(i => i != previousActive).ToList();
                            }

                            foreach (var item in closable.ToList())
                            {
                                TryDeactivate(item, true);
                                _items.Remove(item);
                            }
                        }

                        callback(canClose);
                    });
                }

                protected override void OnActivate()
                {
                    TryActivate(ActiveItem);
                }

                protected override void OnDeactivate(bool close)
                {
                    if (!close)
                    {
                        TryDeactivate(ActiveItem, false);
                        return;
                    }

                    foreach (var item in _items.ToList())
                    {
                        TryDeactivate(item, true);
                    }

                    _items.Clear();
                }

                /// <summary>A new item joins Items; none given, a neighbour of the active one is taken.</summary>
                protected override T EnsureItem(T newItem)
                {
                    if (newItem == null)
                    {
                        newItem = DetermineNextItemToActivate(_items, ActiveItem != null ? _items.IndexOf(ActiveItem) : 0);
                    }
                    else
                    {
                        var index = _items.IndexOf(newItem);
                        if (index == -1)
                        {
                            _items.Add(newItem);
                        }
                        else
                        {
                            newItem = _items[index];
                        }
                    }

                    return base.EnsureItem(newItem);
                }
            }
        }
    }
}
