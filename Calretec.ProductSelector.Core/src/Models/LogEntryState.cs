namespace Calretec.ProductSelector.Core.Models
{
    /// <summary>
    /// Specifies the state of a log entry.
    /// </summary>
    public enum LogEntryState
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero value matches no defined state.
        /// </summary>
        Information = 1,
        Warning = 2,
        Error = 3,
        Busy = 4
    }
}
