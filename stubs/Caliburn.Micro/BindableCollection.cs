// Stands in for Caliburn.Micro's BindableCollection<T>: an ObservableCollection whose changes are made on
// the UI thread, whose notifications can be switched off (IsNotifying) and which takes ranges of items
// with one Reset notification.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Caliburn.Micro
{
    public class BindableCollection<T> : ObservableCollection<T>, IObservableCollection<T>
    {
        public BindableCollection()
        {
            IsNotifying = true;
        }

        public BindableCollection(IEnumerable<T> collection) : base(collection)
        {
            IsNotifying = true;
        }

        public bool IsNotifying { get; set; }

        public virtual void NotifyOfPropertyChange(string propertyName)
        {
            if (IsNotifying)
            {
                Execute.OnUIThread(() => OnPropertyChanged(new PropertyChangedEventArgs(propertyName)));
            }
        }

        /// <summary>Tells listeners that the whole collection may have changed.</summary>
        public void Refresh()
        {
            Execute.OnUIThread(RaiseReset);
        }

        protected sealed override void InsertItem(int index, T item)
        {
            Execute.OnUIThread(() => InsertItemBase(index, item));
        }

        protected virtual void InsertItemBase(int index, T item)
        {
            base.InsertItem(index, item);
        }

        protected sealed override void SetItem(int index, T item)
        {
            Execute.OnUIThread(() => SetItemBase(index, item));
        }

        protected virtual void SetItemBase(int index, T item)
        {
            base.SetItem(index, item);
        }

        protected sealed override void RemoveItem(int index)
        {
            Execute.OnUIThread(() => RemoveItemBase(index));
        }

        protected virtual void RemoveItemBase(int index)
        {
            base.RemoveItem(index);
        }

        protected sealed override void ClearItems()
        {
            Execute.OnUIThread(ClearItemsBase);
        }

        protected virtual void ClearItemsBase()
        {
            base.ClearItems();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (IsNotifying)
            {
                base.OnCollectionChanged(e);
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (IsNotifying)
            {
                base.OnPropertyChanged(e);
            }
        }

        /// <summary>Adds the items with notifications held back, then raises one Reset.</summary>
        public virtual void AddRange(IEnumerable<T> items)
        {
            // The items are copied here, on the caller's thread, before the switch to the UI
            // thread; Caliburn.Micro enumerates them inside the UI-thread action.
            var toAdd = items.ToList();
            Execute.OnUIThread(() =>
            {
                var wasNotifying = IsNotifying;
                IsNotifying = false;
                try
                {
                    foreach (var item in toAdd)
                    {
                        InsertItemBase(Count, item);
                    }
                }
                finally
                {
                    // Restored in a finally block, so notifications come back on even if an
                    // insertion throws; Caliburn.Micro restores the flag only after a loop that
                    // finishes.
                    IsNotifying = wasNotifying;
                }

                RaiseReset();
            });
        }

        /// <summary>Removes the items found with notifications held back, then raises one Reset.</summary>
        public virtual void RemoveRange(IEnumerable<T> items)
        {
            var toRemove = items.ToList();
            Execute.OnUIThread(() =>
            {
                var wasNotifying = IsNotifying;
                IsNotifying = false;
                try
                {
                    foreach (var item in toRemove)
                    {
                        var index = IndexOf(item);
                        if (index >= 0)
                        {
                            RemoveItemBase(index);
                        }
                    }
                }
                finally
                {
                    IsNotifying = wasNotifying;
                }

                RaiseReset();
            });
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
