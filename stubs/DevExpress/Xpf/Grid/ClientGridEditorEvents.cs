// Stands in for the DevExpress.Xpf.Grid editor event arguments the desktop client's (006) view
// models handle: a cell editor about to open (ShowingEditor, cancellable) and a cell edit ended
// (the row, column and value). Plain stand-in: the view that hosts the grid raises them.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public abstract class ShowingEditorEventArgsBase : RoutedEventArgs
    {
        protected ShowingEditorEventArgsBase(GridColumn column, object row, int rowHandle, object value)
        {
            Column = column;
            Row = row;
            RowHandle = rowHandle;
            Value = value;
        }

        public GridColumn Column { get; }

        public object Row { get; }

        public int RowHandle { get; }

        public object Value { get; }

        public bool Cancel { get; set; }
    }

    public class ShowingEditorEventArgs : ShowingEditorEventArgsBase
    {
        public ShowingEditorEventArgs(GridColumn column, object row, int rowHandle, object value)
            : base(column, row, rowHandle, value)
        {
        }
    }

    public class EditorEventArgs : RoutedEventArgs
    {
        public EditorEventArgs(GridColumn column, object row, int rowHandle, object value)
        {
            Column = column;
            Row = row;
            RowHandle = rowHandle;
            Value = value;
        }

        public GridColumn Column { get; }

        public object Row { get; }

        public int RowHandle { get; }

        public object Value { get; }
    }
}
