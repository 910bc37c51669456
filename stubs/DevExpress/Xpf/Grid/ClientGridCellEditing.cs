// Stands in for the DevExpress.Xpf.Grid cell editing events of a table view that the desktop
// client's (006) direct cost schedule view joins to its screen: a cell editor about to open
// (ShowingEditor, cancellable) and a cell's value changed (CellValueChanged, with its old value).
// Plain stand-in: nothing raises them here.
namespace DevExpress.Xpf.Grid
{
    public delegate void ShowingEditorEventHandler(object sender, ShowingEditorEventArgs e);

    public class CellValueChangedEventArgs : EditorEventArgs
    {
        public CellValueChangedEventArgs(GridColumn column, object row, int rowHandle, object value, object oldValue)
            : base(column, row, rowHandle, value)
        {
            OldValue = oldValue;
        }

        public object OldValue { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public partial class TableView
    {
        public event ShowingEditorEventHandler ShowingEditor;

        public event CellValueChangedEventHandler CellValueChanged;
    }
}
