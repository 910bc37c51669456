// Stands in for DevExpress.Xpf.Grid column captions as the client (006) reads them: the caption a
// column shows in the column chooser.
namespace DevExpress.Xpf.Grid
{
    public partial class GridColumnBase
    {
        /// <summary>
        /// Caption shown in the column chooser when it differs from the header; null uses the header.
        /// </summary>
        public object ColumnChooserHeaderCaption { get; set; }

        /// <summary>
        /// The caption the column chooser shows: its own caption, else the header, else the field name.
        /// </summary>
        public object ActualColumnChooserHeaderCaption => ColumnChooserHeaderCaption ?? Header ?? FieldName ?? string.Empty;
    }
}
