// Stands in for the DevExpress tree list members the desktop client's (006) views call: the node
// base the custom sort reads (DevExpress.Data.TreeList), node expand/collapse and cell value
// changed events (DevExpress.Xpf.Grid.TreeList), finding a node by its key value and setting a
// node's expanded state (DevExpress.Xpf.Grid.Native), and cell validation of a column
// (DXErrorProvider error types).
using System;
using System.Windows;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DevExpress.Data.TreeList
{
    /// <summary>
    /// What the tree's custom sort handlers read from a node: the row it shows.
    /// </summary>
    public abstract class TreeListNodeBase
    {
        public object Content => GetContent();

        protected abstract object GetContent();
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListNodeEventArgs : RoutedEventArgs
    {
        public TreeListNodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }

        public object Row => Node?.Content;
    }

    public delegate void TreeListNodeEventHandler(object sender, TreeListNodeEventArgs e);

    public class TreeListCellValueEventArgs : TreeListNodeEventArgs
    {
        public TreeListCellValueEventArgs(TreeListNode node, GridColumnBase column, object value)
            : base(node)
        {
            Column = column;
            Value = value;
        }

        public GridColumnBase Column { get; }

        public object Value { get; set; }
    }

    public class TreeListCellValueChangedEventArgs : TreeListCellValueEventArgs
    {
        public TreeListCellValueChangedEventArgs(TreeListNode node, GridColumnBase column, object value, object oldValue)
            : base(node, column, value)
        {
            OldValue = oldValue;
        }

        public object OldValue { get; }
    }

    public delegate void TreeListCellValueChangedEventHandler(object sender, TreeListCellValueChangedEventArgs e);
}

namespace DevExpress.Xpf.Grid.Native
{
    public static class TreeListNodeExtensions
    {
        /// <summary>
        /// Expands or collapses the node and tells its view (NodeExpanded/NodeCollapsed).
        /// </summary>
        public static void SetNodeExpanded(this TreeListNode node, bool expanded)
        {
            node.IsExpanded = expanded;
            node.View?.RaiseNodeExpandedChanged(node);
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType
    {
        None,
        Default,
        Information,
        Warning,
        Critical,
        User1,
        User2,
        User3,
        User4,
        User5,
        User6,
        User7,
        User8,
        User9
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class TreeListNode
    {
        /// <summary>The view the node was made by (null for a node made by hand).</summary>
        public TreeListView View { get; internal set; }
    }

    public partial class TreeListView
    {
        public event TreeListNodeEventHandler NodeExpanded;

        public event TreeListNodeEventHandler NodeCollapsed;

        public event TreeListCellValueChangedEventHandler CellValueChanged;

        /// <summary>
        /// The node whose row has that value in KeyFieldName, or null.
        /// </summary>
        public TreeListNode GetNodeByKeyValue(object keyValue)
        {
            if (DataControl == null || string.IsNullOrEmpty(KeyFieldName)) return null;
            var rows = DataControl.Rows;
            for (var handle = 0; handle < rows.Count; handle++)
            {
                var row = rows[handle];
                if (Equals(row?.GetType().GetProperty(KeyFieldName)?.GetValue(row), keyValue))
                {
                    var node = GetNodeByRowHandle(handle);
                    node.View = this;
                    return node;
                }
            }

            return null;
        }

        internal void RaiseNodeExpandedChanged(TreeListNode node)
        {
            var args = new TreeListNodeEventArgs(node);
            if (node.IsExpanded) NodeExpanded?.Invoke(this, args);
            else NodeCollapsed?.Invoke(this, args);
        }
    }

    /// <summary>
    /// Asks whether a cell value is valid; a handler sets IsValid, ErrorContent and ErrorType.
    /// </summary>
    public class GridCellValidationEventArgs : EventArgs
    {
        public GridCellValidationEventArgs(object value, object row, int rowHandle)
        {
            Value = value;
            Row = row;
            RowHandle = rowHandle;
        }

        public object Value { get; }

        public object Row { get; }

        public int RowHandle { get; }

        public bool IsValid { get; set; } = true;

        public object ErrorContent { get; set; }

        public ErrorType ErrorType { get; set; }
    }

    public delegate void GridCellValidationEventHandler(object sender, GridCellValidationEventArgs e);

    public partial class GridColumnBase
    {
        public event GridCellValidationEventHandler Validate;
    }
}
