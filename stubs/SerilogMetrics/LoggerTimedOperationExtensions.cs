// Stand-in for SerilogMetrics' BeginTimedOperation extension on Serilog's ILogger.
using System;
using Serilog.Events;
using SerilogMetrics;

namespace Serilog
{
    public static class LoggerTimedOperationExtensions
    {
        /// <summary>
        /// Logs the beginning now and the duration when the returned object is disposed. Extra
        /// property values fill the message placeholders that follow the operation's own ones.
        /// </summary>
        public static TimedOperation BeginTimedOperation(this ILogger logger, string description,
            string identifier = null, LogEventLevel level = LogEventLevel.Information, TimeSpan? warnIfExceeds = null,
            LogEventLevel levelExceeds = LogEventLevel.Warning, string beginningMessage = null,
            string completedMessage = null, string exceededOnMessage = null, params object[] propertyValues)
        {
            return new TimedOperation(logger, description, identifier, level, warnIfExceeds, levelExceeds,
                beginningMessage, completedMessage, exceededOnMessage, propertyValues);
        }
    }
}
