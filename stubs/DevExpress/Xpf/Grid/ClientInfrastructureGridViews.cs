// Stands in for the members of DevExpress.Xpf.Grid views the client infrastructure (007) uses:
// the search text of a view and scrolling a row into view.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public abstract partial class DataViewBase
    {
        public static readonly DependencyProperty SearchStringProperty =
            DependencyProperty.Register(nameof(SearchString), typeof(string), typeof(DataViewBase));

        public string SearchString
        {
            get => (string)GetValue(SearchStringProperty);
            set => SetValue(SearchStringProperty, value);
        }

        public object ScrolledIntoViewRow { get; private set; }

        public void ScrollIntoView(object row)
        {
            ScrolledIntoViewRow = row;
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    public abstract partial class DataViewBase
    {
        /// <summary>
        /// The cell editor currently open (null when none).
        /// </summary>
        public DevExpress.Xpf.Editors.BaseEdit ActiveEditor { get; set; }

        /// <summary>
        /// Closes the open cell editor, keeping what was typed.
        /// </summary>
        public void CloseEditor() => ActiveEditor = null;

        /// <summary>
        /// Drops the edits of the current row and closes its editor.
        /// </summary>
        public void CancelRowEdit() => ActiveEditor = null;

        /// <summary>
        /// Posts the open editor's value; false when it could not be posted.
        /// </summary>
        public bool CommitEditing()
        {
            ActiveEditor = null;
            return true;
        }
    }
}
