/*
 * Contract for reporting a message with a LogEntryState, with an optional progress value or
 * explicitly without one.
 */
using Calretec.ProductSelector.Core.Models;

namespace Calretec.ProductSelector.Core.Engine;

public interface IProgressReporter
{
    void Report(string message, LogEntryState state, int? progress = default);

    void ReportWithoutProgress(string message, LogEntryState state);
}
