// Stand-in for Serilog.Sinks.EventLog's WriteTo.EventLog configuration method (see EventLogSink).
using System;
using Serilog.Configuration;
using Serilog.Events;
using Serilog.Formatting.Display;
using Serilog.Sinks.EventLog;

namespace Serilog
{
    public static class LoggerConfigurationEventLogExtensions
    {
        private const string DefaultOutputTemplate = "{Message}{NewLine}{Exception}";

        /// <summary>
        /// Adds a sink for events of the given source. There is no event log to register the source
        /// with, so manageEventSource and logName only name where the events would have gone.
        /// </summary>
        public static LoggerConfiguration EventLog(this LoggerSinkConfiguration loggerConfiguration, string source,
            string logName = null, bool manageEventSource = false, string outputTemplate = DefaultOutputTemplate,
            IFormatProvider formatProvider = null, LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose)
        {
            if (loggerConfiguration == null)
            {
                throw new ArgumentNullException(nameof(loggerConfiguration));
            }

            var formatter = new MessageTemplateTextFormatter(outputTemplate ?? DefaultOutputTemplate, formatProvider);
            var sourceName = string.IsNullOrEmpty(logName) ? source : logName + "/" + source;
            return loggerConfiguration.Sink(new EventLogSink(sourceName, formatter, Console.Error), restrictedToMinimumLevel);
        }
    }
}
