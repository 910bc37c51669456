/*
 * Writes each message to the global Serilog logger, prefixed with its location tag. The message is
 * also forwarded to the progress reporter without moving progress; a null reporter means the
 * message is only logged.
 */
using System;

using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Models;

using Serilog;

namespace Calretec.ProductSelector.Core.Extensions;

public static class ProgressReporterExtensions
{
  public static void LogAndReport(
    this IProgressReporter progressReporter,
    string message,
    string logMessagePrefix,
    LogEntryState state = LogEntryState.Information
  )
  {
    Log.Information($"{logMessagePrefix} - {message}");

    progressReporter?.ReportWithoutProgress(message, state);
  }

  public static void LogErrorAndReport(
    this IProgressReporter progressReporter,
    string message,
    string logMessagePrefix
  )
  {
    Log.Error($"{logMessagePrefix} - {message}");

    progressReporter?.ReportWithoutProgress(message, LogEntryState.Error);
  }

  public static void LogErrorAndReport(
    this IProgressReporter progressReporter,
    Exception exception,
    string message,
    string logMessagePrefix
  )
  {
    // The exception goes to the log with its full details, while the reporter gets the message
    // followed by " - " and the exception text.
    Log.Error(exception, $"{logMessagePrefix} - {message}");

    progressReporter?.ReportWithoutProgress($"{message} - {exception.Message}", LogEntryState.Error);
  }
}
