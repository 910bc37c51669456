/*
 * Builds the shared Serilog file configuration and exposes the log folder and file it writes to,
 * under ComponentLocator.BasePath\Product Selector\Logs.
 */
using System;
using System.IO;
using Calretec.ProductSelector.Core.Infrastructure;
using Serilog;
using Serilog.Events;
using Serilog.Sinks.File;

namespace Calretec.ProductSelector.Core
{
    public static class SerilogConstants
    {
        // default log file size limit 10MB x 2.
        private const long LogFileSizeLimitBytesDefault = 20480000L;
        private static readonly string LogDirectory = Path.Combine(ComponentLocator.BasePath, "Product Selector", "Logs");
        /// <summary>
        /// The date is read once, when the class is first used, giving a name of the form
        /// ProductSelector_yyyyMMdd.log. A process running past midnight keeps writing to the first
        /// day's file.
        /// </summary>
        private static readonly string LogFile = Path.Combine(LogDirectory, $"ProductSelector_{DateTime.Now:yyyyMMdd}.log");
        private const int RetainedFileTimeLimitDays = 60;

        public static string GetLogFile()
        {
            return LogFile;
        }

        public static string GetLogDirectory()
        {
            return LogDirectory;
        }

        public static LoggerConfiguration GetBaseConfiguration()
        {
            // MinimumLevel.Debug filters events before they reach the sink, so Verbose events are
            // dropped even though the file sink accepts Verbose. shared: true lets several
            // processes append to the same file.
            return new LoggerConfiguration().MinimumLevel.Debug()
                .WriteTo.File(LogFile, LogEventLevel.Verbose,
                "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                fileSizeLimitBytes: LogFileSizeLimitBytesDefault,
                buffered: false, shared: true, retainedFileTimeLimit: TimeSpan.FromDays(RetainedFileTimeLimitDays));
        }
    }
}
