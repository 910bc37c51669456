using System;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// The formats a clipboard snapshot can carry. Each member name is also the clipboard format
    /// key the client writes (DataObjectExtensions matches formats by member name), so several
    /// can be set at once.
    /// </summary>
    [Flags]
    public enum ClipboardDataFormats : long
    {
        None = 0,
        NoneSet = None,
        SingleColumnMultipleRow = 1 << 0,
        MultipleColumnMultipleRow = 1 << 1,
        CsvFormat = SingleColumnMultipleRow | MultipleColumnMultipleRow,
        CostEstimate = 1 << 2,
        DirectCostScheduleItem = 1 << 3,
        OverheadCostScheduleItem = 1 << 4,
        TakeOffLine = 1 << 5,
        TakeOffSet = 1 << 6,
        Resource = 1 << 7,
        ToDoListItem = 1 << 8,
    }

    public static class ClipboardDataFormatsExtensions
    {
        /// <summary>
        /// True for text parsed from the clipboard (single or multiple column rows).
        /// </summary>
        public static bool IsCsvFormat(this ClipboardDataFormats format) => (format & ClipboardDataFormats.CsvFormat) != 0;
    }
}
