/*
 * An immutable record of one progress log line: its section, its position, the message text and
 * its LogEntryState.
 */
namespace Calretec.ProductSelector.Core.Models
{
    public sealed class LogEntry
    {
        public LogEntry(string section, int sectionIndex, string message, LogEntryState state)
        {
            Section = section;
            SectionIndex = sectionIndex;
            Message = message;
            State = state;
        }

        public string Section { get; }
        public int SectionIndex { get; }
        public string Message { get; }
        public LogEntryState State { get; }
    }
}
