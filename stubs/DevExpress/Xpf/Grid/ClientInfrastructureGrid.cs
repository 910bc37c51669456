// Stands in for DevExpress.Xpf.Grid (GridControl, GridColumn, TreeListView) as the client
// infrastructure (007) uses it: a plain WPF control holding its item source, its columns and its
// view; a column names the field of the row it shows; its rows are those that pass its filter text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Data.TreeList;

namespace DevExpress.Xpf.Grid
{
    public partial class GridColumnBase : FrameworkContentElement
    {
        public string FieldName { get; set; }

        public object Header { get; set; }

        public DevExpress.Utils.DefaultBoolean AllowEditing { get; set; } = DevExpress.Utils.DefaultBoolean.Default;

        public bool Visible { get; set; } = true;

        public int VisibleIndex { get; set; }

        public double Width { get; set; } = double.NaN;

        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register(nameof(ReadOnly), typeof(bool), typeof(GridColumnBase), new PropertyMetadata(false));

        public bool ReadOnly
        {
            get => (bool)GetValue(ReadOnlyProperty);
            set => SetValue(ReadOnlyProperty, value);
        }

        /// <summary>
        /// The editor settings of the column's cells.
        /// </summary>
        public DevExpress.Xpf.Editors.Settings.BaseEditSettings EditSettings { get; set; }

        /// <summary>
        /// Where the cell values come from when not read from FieldName.
        /// </summary>
        public System.Windows.Data.BindingBase Binding { get; set; }

        /// <summary>
        /// The column's place among the grouped columns, or -1 when the rows are not grouped by it.
        /// </summary>
        public int GroupIndex { get; set; } = -1;
    }

    public class GridColumn : GridColumnBase
    {
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        private int _updateDepth;

        /// <summary>
        /// The column showing the field, or null.
        /// </summary>
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        public void BeginUpdate() => _updateDepth++;

        public void EndUpdate()
        {
            if (_updateDepth > 0) _updateDepth--;
        }
    }

    /// <summary>
    /// What a data control was created for (passed by the code that builds it).
    /// </summary>
    public interface IDataControlOriginationElement
    {
    }

    /// <summary>
    /// Finds rows of a data control by their value.
    /// </summary>
    public class DataController
    {
        private readonly DataControlBase _owner;

        internal DataController(DataControlBase owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The handle (list index) of the row holding the value, or -1.
        /// </summary>
        public int FindRowByRowValue(object value, int startRowHandle)
        {
            var rows = _owner.Rows;
            for (var i = Math.Max(0, startRowHandle); i < rows.Count; i++)
            {
                if (Equals(rows[i], value)) return i;
            }

            return -1;
        }
    }

    /// <summary>
    /// Base of the data controls: the rows taken from ItemsSource (row handle = list index), the
    /// current and selected rows, the view and the filter text.
    /// </summary>
    public abstract class DataControlBase : Control, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(DataControlBase),
                new PropertyMetadata(null, (d, e) => ((DataControlBase)d).ItemsSourceChanged?.Invoke(d, new ItemsSourceChangedEventArgs())));

        public static readonly DependencyProperty FilterStringProperty =
            DependencyProperty.Register(nameof(FilterString), typeof(string), typeof(DataControlBase),
                new PropertyMetadata(null, (d, e) => ((DataControlBase)d).FilterChanged?.Invoke(d, new RoutedEventArgs())));

        public static readonly DependencyProperty CurrentItemProperty =
            DependencyProperty.Register(nameof(CurrentItem), typeof(object), typeof(DataControlBase),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The selected rows; a view model's list bound to it is the list the grid selects in.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(DataControlBase));

        protected DataControlBase()
        {
            DataController = new DataController(this);
            SelectedItems = new ObservableCollection<object>();
            Loaded += OnLoaded;
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        protected DataControlBase(IDataControlOriginationElement dataControlOriginationElement) : this()
        {
            DataControlOriginationElement = dataControlOriginationElement;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event RoutedEventHandler EndSorting;

        public event FilterGroupSortChangingEventHandler FilterGroupSortChanging;

        public event RoutedEventHandler FilterChanged;

        public event ItemsSourceChangedEventHandler ItemsSourceChanged;

        public IDataControlOriginationElement DataControlOriginationElement { get; }

        public DataController DataController { get; }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string FilterString
        {
            get => (string)GetValue(FilterStringProperty);
            set => SetValue(FilterStringProperty, value);
        }

        public object CurrentItem
        {
            get => GetValue(CurrentItemProperty);
            set => SetValue(CurrentItemProperty, value);
        }

        public object SelectedItem { get; set; }

        public IList SelectedItems
        {
            get => (IList)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        private DataViewBase _view;

        /// <summary>
        /// The view of the rows; a table view is told which grid shows it.
        /// </summary>
        public DataViewBase View
        {
            get => _view;
            set
            {
                _view = value;
                if (value is TableView tableView && this is GridControl grid)
                {
                    tableView.DataControl = grid;
                }
            }
        }

        /// <summary>
        /// The rows that pass the filter; the stand-in reads only a filter of the form "[Field] = value".
        /// </summary>
        internal IList Rows => ItemsSource == null ? new List<object>() : ItemsSource.Cast<object>().Where(Fits).ToList();

        private bool Fits(object row)
        {
            if (string.IsNullOrEmpty(FilterString)) return true;
            var condition = System.Text.RegularExpressions.Regex.Match(FilterString, @"^\[([\w.]+)\] = '?(.*?)'?$");
            if (!condition.Success) throw new NotSupportedException("The grid stand-in filters only by [Field] = value: " + FilterString);
            var value = condition.Groups[1].Value.Split('.').Aggregate(row, (o, name) => o?.GetType().GetProperty(name)?.GetValue(o));
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) == condition.Groups[2].Value.Replace("''", "'");
        }

        public int VisibleRowCount => Rows.Count;

        public int TopRowIndex { get; set; }

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;

        public int GetRowHandleByVisibleIndex(int visibleIndex) => visibleIndex;

        public int GetRowVisibleIndexByHandle(int rowHandle) => rowHandle;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class FilterGroupSortChangingEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void FilterGroupSortChangingEventHandler(object sender, FilterGroupSortChangingEventArgs e);

    public class ItemsSourceChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void ItemsSourceChangedEventHandler(object sender, ItemsSourceChangedEventArgs e);

    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// A column the grid is sorted by.
    /// </summary>
    public class GridSortInfo
    {
        public GridSortInfo()
        {
        }

        public GridSortInfo(string fieldName, ColumnSortOrder sortOrder)
        {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }

        public string FieldName { get; set; }

        public ColumnSortOrder SortOrder { get; set; }
    }

    public partial class GridSummaryItem : DependencyObject
    {
        public string FieldName { get; set; }

        public string DisplayFormat { get; set; }
    }

    public class GridSummaryItemCollection : ObservableCollection<GridSummaryItem>
    {
    }

    /// <summary>
    /// Asks for the value of an unbound column's cell (IsGetData) or gives the edited one.
    /// </summary>
    public class GridColumnDataEventArgs : EventArgs
    {
        public GridColumnDataEventArgs(GridColumn column, int listSourceRowIndex, bool isGetData, object value)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            IsGetData = isGetData;
            Value = value;
        }

        public GridColumn Column { get; }

        public int ListSourceRowIndex { get; }

        public bool IsGetData { get; }

        public object Value { get; set; }
    }

    [ContentProperty("Columns")]
    public partial class GridControl : DataControlBase
    {
        public GridControl()
        {
        }

        public GridControl(IDataControlOriginationElement dataControlOriginationElement) : base(dataControlOriginationElement)
        {
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public GridSummaryItemCollection TotalSummary { get; } = new GridSummaryItemCollection();

        public GridSortInfoCollection SortInfo { get; } = new GridSortInfoCollection();

        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count;

        /// <summary>
        /// Groups the rows by the column, after any columns they are already grouped by.
        /// </summary>
        public void GroupBy(GridColumn column)
        {
            if (column == null || column.GroupIndex >= 0) return;
            column.GroupIndex = Columns.Count(c => c.GroupIndex >= 0);
        }
    }

    public class GridSortInfoCollection : ObservableCollection<GridSortInfo>
    {
    }

    /// <summary>
    /// A row of a tree list: its content, handle, children and whether it is expanded.
    /// </summary>
    public partial class TreeListNode : TreeListNodeBase
    {
        public TreeListNode(object content, int rowHandle)
        {
            Content = content;
            RowHandle = rowHandle;
        }

        public object Content { get; }

        public int RowHandle { get; }

        public bool IsExpanded { get; set; }

        public List<TreeListNode> Nodes { get; } = new List<TreeListNode>();

        public void ExpandAll()
        {
            IsExpanded = true;
            foreach (var node in Nodes) node.ExpandAll();
        }

        public void CollapseAll()
        {
            IsExpanded = false;
            foreach (var node in Nodes) node.CollapseAll();
        }
    }

    /// <summary>
    /// A grid view that shows rows as a tree: the root rows of its data control, each a node
    /// that can be expanded or collapsed.
    /// </summary>
    public partial class TreeListView : DataViewBase
    {
        private readonly Dictionary<object, TreeListNode> _nodes = new Dictionary<object, TreeListNode>();

        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }

        /// <summary>
        /// The grid that shows this view.
        /// </summary>
        public DataControlBase DataControl { get; set; }

        public TreeListNode GetNodeByVisibleIndex(int visibleIndex)
        {
            var row = DataControl?.GetRow(visibleIndex);
            return row == null ? null : GetOrCreateNode(row, visibleIndex);
        }

        public TreeListNode GetNodeByContent(object content)
        {
            if (content == null) return null;
            if (_nodes.TryGetValue(content, out var node)) return node;
            var handle = DataControl?.DataController.FindRowByRowValue(content, -1) ?? -1;
            return handle < 0 ? null : GetOrCreateNode(content, handle);
        }

        public TreeListNode GetNodeByRowHandle(int rowHandle) => GetNodeByVisibleIndex(rowHandle);

        public void ExpandNode(int rowHandle)
        {
            var node = GetNodeByRowHandle(rowHandle);
            if (node != null) Native.TreeListNodeExtensions.SetNodeExpanded(node, true);
        }

        public void CollapseNode(int rowHandle)
        {
            var node = GetNodeByRowHandle(rowHandle);
            if (node != null) Native.TreeListNodeExtensions.SetNodeExpanded(node, false);
        }

        private TreeListNode GetOrCreateNode(object content, int handle)
        {
            if (!_nodes.TryGetValue(content, out var node))
            {
                node = new TreeListNode(content, handle) { View = this };
                _nodes[content] = node;
            }

            return node;
        }
    }
}
