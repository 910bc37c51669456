// Stands in for the DevExpress.Xpf.Grid members the desktop client's (006) resource explorer and
// schedule views call: the filter panel mode and the column chooser factory of a view, whether a
// cell editor is open, expanding and collapsing every node of a tree list and a node's parent; and
// for the DevExpress.Xpf.Core column chooser contracts and the column chooser control that a custom
// chooser (007) shows, owned by a grid view. No panel is drawn; the values are kept so callers see
// their effect.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// A column chooser a view opens.
    /// </summary>
    public interface IColumnChooser
    {
        UIElement TopContainer { get; }

        void Show();

        void Hide();

        void ApplyState(IColumnChooserState state);

        void SaveState(IColumnChooserState state);

        void Destroy();
    }

    /// <summary>
    /// Makes the column chooser of a view.
    /// </summary>
    public interface IColumnChooserFactory
    {
        IColumnChooser Create(Control owner);
    }

    /// <summary>
    /// The size and place of a column chooser that a view keeps.
    /// </summary>
    public interface IColumnChooserState
    {
    }

    /// <summary>
    /// A control whose columns or fields a column chooser lists.
    /// </summary>
    public interface ILogicalOwner
    {
    }

    public abstract class ColumnChooserControlBase : Control
    {
        public static readonly DependencyProperty OwnerProperty =
            DependencyProperty.Register(nameof(Owner), typeof(ILogicalOwner), typeof(ColumnChooserControlBase));

        /// <summary>
        /// The view whose columns the control lists.
        /// </summary>
        public ILogicalOwner Owner
        {
            get => (ILogicalOwner)GetValue(OwnerProperty);
            set => SetValue(OwnerProperty, value);
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    public enum ShowFilterPanelMode
    {
        Default,
        ShowAlways,
        Never
    }

    /// <summary>
    /// The list of a grid view's columns, shown or hidden by the user.
    /// </summary>
    public class ColumnChooserControl : ColumnChooserControlBase
    {
    }

    public abstract partial class DataViewBase : ILogicalOwner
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
