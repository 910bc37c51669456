// Stands in for the DevExpress.Xpf.Grid members the desktop client's (006) resource explorer and
// schedule views call: the filter panel mode and the column chooser factory of a view, whether a
// cell editor is open, expanding and collapsing every node of a tree list and a node's parent. No panel is
// drawn; the values are kept so callers see their effect.
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public enum ShowFilterPanelMode
    {
        Default,
        ShowAlways,
        Never
    }

    /// <summary>
    /// A column chooser a view opens.
    /// </summary>
    public interface IColumnChooser
    {
        void Show();

        void Hide();
    }

    /// <summary>
    /// Makes the column chooser of a view.
    /// </summary>
    public interface IColumnChooserFactory
    {
        IColumnChooser Create(Control owner);
    }

    public abstract partial class DataViewBase
    {
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        /// <summary>
        /// The factory the view makes its column chooser with (null: the default chooser).
        /// </summary>
        public IColumnChooserFactory ColumnChooserFactory { get; set; }

        /// <summary>
        /// True while a cell editor is open.
        /// </summary>
        public bool IsEditing => ActiveEditor != null;
    }

    public partial class TreeListView
    {
        /// <summary>
        /// Collapses the node of every row of the view's data control.
        /// </summary>
        public void CollapseAllNodes()
        {
            var count = DataControl?.VisibleRowCount ?? 0;
            for (var handle = 0; handle < count; handle++)
            {
                CollapseNode(handle);
            }
        }

        /// <summary>
        /// Expands the node of every row of the view's data control.
        /// </summary>
        public void ExpandAllNodes()
        {
            var count = DataControl?.VisibleRowCount ?? 0;
            for (var handle = 0; handle < count; handle++)
            {
                ExpandNode(handle);
            }
        }
    }

    public partial class TreeListNode
    {
        /// <summary>
        /// The node of the row whose KeyFieldName value is this row's ParentFieldName value, or
        /// null for a root node (or a node made by hand).
        /// </summary>
        public TreeListNode ParentNode
        {
            get
            {
                if (View == null || Content == null || string.IsNullOrEmpty(View.ParentFieldName) || string.IsNullOrEmpty(View.KeyFieldName))
                {
                    return null;
                }

                var parentKey = Content.GetType().GetProperty(View.ParentFieldName)?.GetValue(Content);
                return parentKey == null ? null : View.GetNodeByKeyValue(parentKey);
            }
        }
    }
}
