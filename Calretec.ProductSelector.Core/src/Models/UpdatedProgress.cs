/*
 * An immutable progress update with the same fields as LogEntry plus ProgressValue. The optional
 * constructor parameter leaves ProgressValue null unless the caller passes a number.
 */
namespace Calretec.ProductSelector.Core.Models
{
    public sealed class UpdatedProgress
    {
        public string Section { get; }
        public int SectionIndex { get; }
        public string Message { get; }
        public LogEntryState State { get; }

        public int? ProgressValue { get; }

        public UpdatedProgress(string section, int sectionIndex, string message, LogEntryState state, int? progressValue = null)
        {
            Section = section;
            SectionIndex = sectionIndex;
            Message = message;
            State = state;
            ProgressValue = progressValue;
        }
    }
}
