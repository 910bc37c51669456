/*
 * Mirrors the items of a source collection that pass a predicate, which also receives the whole
 * source. Any item property change or collection change in the source triggers a rebuild that adds
 * and removes the difference.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public class FilterableCollectionEx<T> : BindableCollectionEx<T> where T : INotifyPropertyChanged
    {
        private readonly BindableCollectionEx<T> _source;
        private readonly Func<T, IEnumerable<T>, bool> _filterPredicate;
        private readonly string _orderByPropertyName;

        public FilterableCollectionEx(BindableCollectionEx<T> source, Func<T, IEnumerable<T>, bool> filterPredicate, string orderByPropertyName) : base(true)
        {
            _source = source;
            _filterPredicate = filterPredicate;
            _orderByPropertyName = orderByPropertyName;

            // Handlers attach for the lifetime of the source; item-level changes also rebuild
            // because they can change the predicate's result.
            _source.ItemChanged += (s, e) => RebuildFilteredCollection();
            _source.CollectionChanged += (s, e) => RebuildFilteredCollection();

            RebuildFilteredCollection();
        }

        private void RebuildFilteredCollection()
        {
            // The property name is applied as a string-based ordering.
            var updatedItems = _source.Where(i => _filterPredicate(i, _source)).AsQueryable().OrderBy(_orderByPropertyName).ToList();
            var toAdd = updatedItems.Except(Items).ToList();
            var toRemove = Items.Except(updatedItems).ToList();

            // New items are appended at the end, so the ordering governs only the added batch;
            // items already present keep their places.
            AddRange(toAdd);
            RemoveRange(toRemove);
        }
    }
}
