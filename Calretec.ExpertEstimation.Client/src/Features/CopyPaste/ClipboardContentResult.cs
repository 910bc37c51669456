namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// What DataObjectExtensions read from a clipboard snapshot: the formats found and the text.
    /// </summary>
    public class ClipboardContentResult
    {
        public ClipboardDataFormats ClipboardDataFormats { get; set; }

        public string ClipboardText { get; set; }

        /// <summary>
        /// Cell paste takes one column of values (one or more rows).
        /// </summary>
        public bool IsDataValidForPasteCell() => ClipboardDataFormats == ClipboardDataFormats.SingleColumnMultipleRow;
    }
}
