// Stands in for the DevExpress.Xpf.Grid cell editing events of a grid view that the desktop
// client's (006) views join to their screens: a cell editor about to open (ShowingEditor,
// cancellable), a cell's value changed (CellValueChanged, with its old value) and a cell editor
// closed (HiddenEditor). Plain stand-in: nothing raises them here.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public delegate void ShowingEditorEventHandler(object sender, ShowingEditorEventArgs e);

    public delegate void EditorEventHandler(object sender, EditorEventArgs e);

    public class RowEventArgs : RoutedEventArgs
    {
        internal RowEventArgs(DataViewBase view, int rowHandle)
        {
            RowHandle = rowHandle;
            Row = EditorEventArgsBase.RowOf(view, rowHandle);
        }

        public int RowHandle { get; }

        public object Row { get; }
    }

    public class CellValueEventArgs : RowEventArgs
    {
        internal CellValueEventArgs(GridViewBase view, int rowHandle, GridColumn column, object value)
            : base(view, rowHandle)
        {
            Column = column;
            Value = value;
        }

        public GridColumn Column { get; }

        public object Value { get; set; }
    }

    public class CellValueChangedEventArgs : CellValueEventArgs
    {
        internal CellValueChangedEventArgs(GridViewBase view, int rowHandle, GridColumn column, object value, object oldValue)
            : base(view, rowHandle, column, value)
        {
            OldValue = oldValue;
        }

        public CellValueChangedEventArgs(RoutedEvent routedEvent, GridViewBase view, int rowHandle, GridColumn column, object value, object oldValue)
            : this(view, rowHandle, column, value, oldValue)
        {
        }

        public object OldValue { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>
    /// The base of the grid control's views (TableView).
    /// </summary>
    public abstract partial class GridViewBase : DataViewBase
    {
        public event ShowingEditorEventHandler ShowingEditor;

        public event CellValueChangedEventHandler CellValueChanged;

        public event EditorEventHandler HiddenEditor;
    }
}
