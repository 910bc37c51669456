/*
 * Extends Caliburn.Micro's bindable collection so that property changes on the items it holds are
 * raised as one ItemChanged event. Handlers are attached to items as they enter and detached as
 * they leave, tracked through collection-change notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;

namespace Calretec.ProductSelector.UI.Infrastructure;

public class BindableCollectionEx<T> : BindableCollection<T> where T : INotifyPropertyChanged
{
    public event EventHandler<NotifyCollectionItemChangeEventArgs<T>> ItemChanged;

    public BindableCollectionEx()
    {
    }

    /// <summary>
    /// Items passed to the constructor are added without a change notification, so they are
    /// subscribed here directly.
    /// </summary>
    public BindableCollectionEx(IEnumerable<T> collection) : base(collection)
    {
        Subscribe(this);
    }

    public override void AddRange(IEnumerable<T> items)
    {
        if (!items.Any())
        {
            return;
        }

        base.AddRange(items);
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        Unsubscribe(e.OldItems);
        Subscribe(e.NewItems);
        base.OnCollectionChanged(e);
    }

    /// <summary>
    /// Clearing reports a reset that lists no old items, so handlers are detached from every
    /// current item before the base removes them.
    /// </summary>
    protected override void ClearItemsBase()
    {
        foreach (var item in this)
        {
            item.PropertyChanged -= ItemPropertyChanged;
        }
        base.ClearItemsBase();
    }

    private void Subscribe(IEnumerable items)
    {
        if (items == null)
        {
            return;
        }

        foreach (T newItem in items)
        {
            newItem.PropertyChanged += ItemPropertyChanged;
        }
    }

    private void Unsubscribe(IEnumerable items)
    {
        if (items == null)
        {
            return;
        }

        foreach (T oldItem in items)
        {
            oldItem.PropertyChanged -= ItemPropertyChanged;
        }
    }

    private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        OnItemChanged((T)sender, e.PropertyName);
    }

    private void OnItemChanged(T item, string propertyName)
    {
        // No event is raised while notifications are switched off through IsNotifying.
        if (!IsNotifying)
        {
            return;
        }

        ItemChanged?.Invoke(this, new NotifyCollectionItemChangeEventArgs<T>(item, propertyName));
    }
}
