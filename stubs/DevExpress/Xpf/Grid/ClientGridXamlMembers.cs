// Stands in for the DevExpress.Xpf.Grid members the desktop client's (006) views set in XAML and
// handle in code-behind: column generation and selection modes, custom total summaries and
// display texts of a grid, the tree list control, its columns and its custom sorting, row double clicks and
// editor activation of a view. Plain stand-in: the events are raised by the Raise*/Update* calls
// of this stand-in; nothing is drawn beyond the WPF defaults.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Data.TreeList;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Data
{
    public enum SummaryItemType
    {
        Sum,
        Min,
        Max,
        Count,
        Average,
        Custom,
        None
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode
    {
        None,
        AddNew,
        KeepOld,
        RemoveOld
    }

    public enum MultiSelectMode
    {
        None,
        Row,
        MultipleRow,
        Cell
    }

    public partial class GridColumnBase
    {
        public DataTemplate CellTemplate { get; set; }

        public bool ShowInColumnChooser { get; set; } = true;
    }

    public partial class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }

        /// <summary>The value worked out by the grid's last summary update.</summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// A custom summary step of a grid: the grid that asks (Source) besides the common arguments.
    /// </summary>
    public class GridCustomSummaryEventArgs : CustomSummaryEventArgs
    {
        public GridCustomSummaryEventArgs(GridControl source, CustomSummaryProcess summaryProcess, object item, object fieldValue, object row, int rowHandle)
            : base(summaryProcess, item, fieldValue, row)
        {
            Source = source;
            RowHandle = rowHandle;
        }

        public GridControl Source { get; }
    }

    /// <summary>
    /// Asks for the text shown in a cell in place of its value's default text.
    /// </summary>
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, int rowHandle, object row, object value)
        {
            Column = column;
            RowHandle = rowHandle;
            Row = row;
            Value = value;
            DisplayText = Convert.ToString(value);
        }

        public GridColumn Column { get; }

        public int RowHandle { get; }

        public object Row { get; }

        public object Value { get; }

        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public partial class GridControl
    {
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }

        public MultiSelectMode SelectionMode { get; set; }

        public event CustomSummaryEventHandler CustomSummary;

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        /// <summary>
        /// Works out each total summary item over the rows: Sum, Min, Max, Count and Average over
        /// the field values; Custom through the CustomSummary steps (start, each row, finalize).
        /// </summary>
        public void UpdateTotalSummary()
        {
            var rows = Rows;
            foreach (var item in TotalSummary)
            {
                if (item.SummaryType == SummaryItemType.Custom)
                {
                    object total = null;
                    var start = new GridCustomSummaryEventArgs(this, CustomSummaryProcess.Start, item, null, null, -1);
                    CustomSummary?.Invoke(this, start);
                    total = start.TotalValue;
                    for (var handle = 0; handle < rows.Count; handle++)
                    {
                        var step = new GridCustomSummaryEventArgs(this, CustomSummaryProcess.Calculate, item, GetFieldValue(rows[handle], item.FieldName), rows[handle], handle) { TotalValue = total };
                        CustomSummary?.Invoke(this, step);
                        total = step.TotalValue;
                    }

                    var end = new GridCustomSummaryEventArgs(this, CustomSummaryProcess.Finalize, item, null, null, -1) { TotalValue = total };
                    CustomSummary?.Invoke(this, end);
                    item.Value = end.TotalValue;
                    continue;
                }

                var values = rows.Cast<object>().Select(r => GetFieldValue(r, item.FieldName)).Where(v => v != null).ToList();
                var numbers = values.Select(v => { try { return (decimal?)Convert.ToDecimal(v); } catch { return null; } }).Where(v => v.HasValue).Select(v => v.Value).ToList();
                switch (item.SummaryType)
                {
                    case SummaryItemType.Sum: item.Value = numbers.Sum(); break;
                    case SummaryItemType.Min: item.Value = numbers.Count == 0 ? (object)null : numbers.Min(); break;
                    case SummaryItemType.Max: item.Value = numbers.Count == 0 ? (object)null : numbers.Max(); break;
                    case SummaryItemType.Count: item.Value = rows.Count; break;
                    case SummaryItemType.Average: item.Value = numbers.Count == 0 ? (object)null : numbers.Average(); break;
                    default: item.Value = null; break;
                }
            }
        }

        /// <summary>
        /// The text a cell shows: its value's text unless a CustomColumnDisplayText handler gives another.
        /// </summary>
        public string GetCellDisplayText(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            var args = new CustomColumnDisplayTextEventArgs(column, rowHandle, row, GetFieldValue(row, column?.FieldName));
            CustomColumnDisplayText?.Invoke(this, args);
            return args.DisplayText;
        }

        private static object GetFieldValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            return row.GetType().GetProperty(fieldName)?.GetValue(row);
        }
    }

    /// <summary>
    /// A grid that shows its rows as a tree through its TreeListView, in its tree columns.
    /// </summary>
    [ContentProperty("Columns")]
    public class TreeListControl : DataControlBase
    {
        public ObservableCollection<TreeListColumn> Columns { get; } = new ObservableCollection<TreeListColumn>();
    }

    /// <summary>
    /// A column of a TreeListControl.
    /// </summary>
    public class TreeListColumn : GridColumnBase
    {
    }

    public partial class TreeListNode
    {
        protected override object GetContent() => Content;
    }


    public partial class TreeListView
    {
        public event TreeListCustomColumnSortEventHandler CustomColumnSort;
    }

    /// <summary>
    /// Asks whether a key press or mouse action on a cell opens its editor.
    /// </summary>
    public class GetIsEditorActivationActionEventArgs : EventArgs
    {
        public GetIsEditorActivationActionEventArgs(GridColumn column, object row, KeyEventArgs keyDownEventArgs, bool isActivationAction)
        {
            Column = column;
            Row = row;
            KeyDownEventArgs = keyDownEventArgs;
            IsActivationAction = isActivationAction;
        }

        public GridColumn Column { get; }

        public object Row { get; }

        public KeyEventArgs KeyDownEventArgs { get; }

        public bool IsActivationAction { get; set; }
    }

    public delegate void GetIsEditorActivationActionEventHandler(object sender, GetIsEditorActivationActionEventArgs e);

    public abstract partial class DataViewBase
    {
        public bool ShowTotalSummary { get; set; }

        public bool ShowGroupPanel { get; set; } = true;

        public event GetIsEditorActivationActionEventHandler GetIsEditorActivationAction;
    }

    /// <summary>
    /// A double click on a row: the row under the mouse is in HitInfo.
    /// </summary>
    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public RowDoubleClickEventArgs(GridViewHitInfoBase hitInfo, MouseButton changedButton, DataViewBase view)
        {
            HitInfo = hitInfo;
            ChangedButton = changedButton;
        }

        public GridViewHitInfoBase HitInfo { get; }

        public MouseButton ChangedButton { get; }
    }

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public partial class TableView
    {
        public bool AutoWidth { get; set; }

        public event RowDoubleClickEventHandler RowDoubleClick;
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    /// <summary>
    /// Compares two nodes for a custom sort: a handler sets Result (&lt;0, 0, &gt;0) and Handled.
    /// </summary>
    public class TreeListCustomColumnSortEventArgs : EventArgs
    {
        public TreeListCustomColumnSortEventArgs(GridColumnBase column, TreeListNodeBase node1, TreeListNodeBase node2, object value1, object value2)
        {
            Column = column;
            Node1 = node1;
            Node2 = node2;
            Value1 = value1;
            Value2 = value2;
        }

        public GridColumnBase Column { get; }

        public TreeListNodeBase Node1 { get; }

        public TreeListNodeBase Node2 { get; }

        public object Value1 { get; }

        public object Value2 { get; }

        public int Result { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void TreeListCustomColumnSortEventHandler(object sender, TreeListCustomColumnSortEventArgs e);
}
