// Stands in for the DevExpress.Xpf.Grid editor event arguments the desktop client's (006) view
// models handle: a cell editor about to open (ShowingEditor, cancellable) and a cell editor closed
// (HiddenEditor, also when the edit is cancelled): the view's row and column and the edit value.
// Plain stand-in: nothing raises them here.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public abstract class EditorEventArgsBase : RoutedEventArgs
    {
        internal EditorEventArgsBase(DataViewBase view, int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = GetCellValue(RowOf(view, rowHandle), column);
        }

        public GridColumn Column { get; }

        public int RowHandle { get; }

        public object Value { get; }

        /// <summary>The row a grid view shows at the handle.</summary>
        internal static object RowOf(DataViewBase view, int rowHandle) => (view as TableView)?.DataControl?.GetRow(rowHandle);

        private static object GetCellValue(object row, GridColumn column) =>
            row == null || string.IsNullOrEmpty(column?.FieldName) ? null : row.GetType().GetProperty(column.FieldName)?.GetValue(row);
    }

    public abstract class ShowingEditorEventArgsBase : EditorEventArgsBase
    {
        internal ShowingEditorEventArgsBase(DataViewBase view, int rowHandle, GridColumn column)
            : base(view, rowHandle, column)
        {
        }

        public bool Cancel { get; set; }
    }

    public class ShowingEditorEventArgs : ShowingEditorEventArgsBase
    {
        public ShowingEditorEventArgs(GridViewBase view, int rowHandle, GridColumn column)
            : base(view, rowHandle, column)
        {
            Row = RowOf(view, rowHandle);
        }

        public object Row { get; }
    }

    public class EditorEventArgs : EditorEventArgsBase
    {
        public EditorEventArgs(GridViewBase view, int rowHandle, GridColumn column, DevExpress.Xpf.Editors.IBaseEdit editor)
            : base(view, rowHandle, column)
        {
            Row = RowOf(view, rowHandle);
            Editor = editor;
        }

        public DevExpress.Xpf.Editors.IBaseEdit Editor { get; }

        public object Row { get; }
    }
}
