// Stands in for the DevExpress.Xpf.Grid view members the desktop client (006, 007) calls to open (or
// hide) the view's column chooser, filter editor and search panel. No dialog is drawn: the view records
// which one is open, so a caller can see the request took effect.
namespace DevExpress.Xpf.Grid
{
    public abstract partial class DataViewBase
    {
        public bool IsColumnChooserVisible { get; private set; }

        public bool IsFilterEditorVisible { get; private set; }

        public bool IsSearchPanelVisible { get; private set; }

        public void ShowColumnChooser()
        {
            IsColumnChooserVisible = true;
        }

        public void HideColumnChooser()
        {
            IsColumnChooserVisible = false;
        }

        /// <summary>
        /// column: the column whose filter the editor starts with (null for the whole view).
        /// </summary>
        public void ShowFilterEditor(object column)
        {
            IsFilterEditorVisible = true;
        }

        public void ShowSearchPanel(bool selectAll)
        {
            IsSearchPanelVisible = true;
        }
    }
}
