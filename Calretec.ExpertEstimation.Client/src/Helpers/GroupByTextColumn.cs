using System.Collections.Specialized;
using System.Linq;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.Client.Helpers
{
    /// <summary>
    /// Keeps a grid grouped by one of its text columns (e.g. the carbon factors' Grouping): the
    /// rows are grouped when attached, again after a layout restore, and whenever the items
    /// change so that a new group text shows as its own group.
    /// </summary>
    public class GroupByTextColumn<T>
    {
        private readonly GridControl _grid;
        private readonly string _fieldName;
        private readonly IObservableCollection<T> _items;
        private bool _isAttached;

        public GroupByTextColumn(GridControl grid, string fieldName, IObservableCollection<T> items)
        {
            _grid = grid;
            _fieldName = fieldName;
            _items = items;
        }

        public void Attach()
        {
            if (_isAttached) return;
            _isAttached = true;
            _items.CollectionChanged += OnItemsChanged;
            ApplyGrouping();
        }

        public void Detach()
        {
            if (!_isAttached) return;
            _isAttached = false;
            _items.CollectionChanged -= OnItemsChanged;
        }

        /// <summary>
        /// A restored layout may have removed the grouping; it is applied again.
        /// </summary>
        public void OnLayoutRestored()
        {
            ApplyGrouping();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ApplyGrouping();
        }

        private void ApplyGrouping()
        {
            var column = _grid.Columns.FirstOrDefault(c => c.FieldName == _fieldName);
            if (column == null) return;
            _grid.GroupBy(column);
            _grid.RefreshData();
        }
    }
}
