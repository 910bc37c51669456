/*
 * Scoped selection snapshot for items of type T: the selected array plus optional context about
 * all items, the focused index and column, and the field names available for paste.
 */
using System;
using System.Collections.Generic;

// ReSharper disable CheckNamespace
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public sealed class SelectionChangedClientMessage<T> : FocusedItemChangedClientMessage<T>
    {
        public SelectionChangedClientMessage(Guid scopeId, T[] selectedItems, T focusedItem) : base(scopeId, focusedItem)
        {
            // A null selection becomes an empty array, so SelectedItems is never null; the
            // remaining properties are not set here, leaving AllItems null and FocusedItemIndex
            // zero until assigned.
            SelectedItems = selectedItems ?? Array.Empty<T>();
        }

        public T[] SelectedItems { get; }

        public IEnumerable<T> AllItems { get; set; }

        public int FocusedItemIndex { get; set; }

        public string FocusedColumnFieldName { get; set; }

        public IEnumerable<string> AvailableFieldsForPaste { get; set; }
    }
}
