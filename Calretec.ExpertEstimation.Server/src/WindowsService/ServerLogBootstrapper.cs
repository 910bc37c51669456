/*
 * Replaces the global Serilog logger with one writing to several sinks: a full log file from
 * Verbose up, an error file from Error up, the Windows event log for Fatal only, and optionally
 * the console. Both files roll daily and on size and are pruned by age. The overall minimum level
 * comes from the shared CommonConstants.LogAdjuster, so the level can be changed later while
 * running without rebuilding the logger; Service.ApplyLoggingLevel does exactly that.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Diagnostics;
using Calretec.ExpertEstimation.Logging;
using Calretec.ExpertEstimation.Logging.Extensions;
using Serilog;
using Serilog.Events;
using Serilog.Sinks.EventLog;
using Serilog.Sinks.SystemConsole.Themes;
using System;

namespace Calretec.ExpertEstimation.Server.WindowsService
{
    public class ServerLogBootstrapper
    {
        /// <summary>
        /// 1024 * 1000 * 20 = 20,480,000 bytes. A file that reaches this size within a day rolls to
        /// a new numbered file.
        /// </summary>
        const long LogFileSizeLimitBytesDefault = 1024 * 1000 * 20;  // max file size = ~20Mb
        /// <summary>
        /// Turned into a TimeSpan below. Because retainedFileCountLimit is null, old files are
        /// pruned only by age.
        /// </summary>
        const int RetainedFileTimeLimitDays = 9;         // retain older files for 9 days (including 'current' day)

        public static void Bootstrap(string fullLogFilePath, string errorLogFilePath, bool isDuringInstall, bool outputToConsole)
        {
            const string outputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} <{ProcessId}>({ThreadId}) [{Level:u3}] {Message:lj} {NewLine}{Exception}";

            // The config keys override these defaults when present. For example, a
            // LogFileRetainedFileTimeLimitDays of 3 keeps three days of files in both logs.
            long logFileSizeLimitBytes = ApplicationConfigurationHelper.GetValueOrDefault("LogFileSizeLimitBytes", LogFileSizeLimitBytesDefault);

            int retainedFileTimeLimitDays = ApplicationConfigurationHelper.GetValueOrDefault("LogFileRetainedFileTimeLimitDays", RetainedFileTimeLimitDays);

            // File sinks are wrapped in Async so logging calls do not block on disk I/O. shared:
            // true lets more than one process write the same file, as happens when an import or
            // export run starts next to the service.
            var serilogConfig = CommonLogConfiguration.Configure()
                .MinimumLevel.ControlledBy(CommonConstants.LogAdjuster)
                .WriteTo.Async(wt => wt.File(fullLogFilePath,
                    restrictedToMinimumLevel: LogEventLevel.Verbose,
                    outputTemplate: outputTemplate,
                    fileSizeLimitBytes: logFileSizeLimitBytes,
                    rollOnFileSizeLimit: true,
                    shared: true,
                    rollingInterval: RollingInterval.Day,
                    retainedFileCountLimit: null,
                    retainedFileTimeLimit: new TimeSpan(retainedFileTimeLimitDays, 0, 0, 0)
                ))
                 .WriteTo.Async(wt => wt.File(errorLogFilePath,
                    restrictedToMinimumLevel: LogEventLevel.Error,
                    outputTemplate: outputTemplate,
                    fileSizeLimitBytes: logFileSizeLimitBytes,
                    rollOnFileSizeLimit: true,
                    shared: true,
                    rollingInterval: RollingInterval.Day,
                    retainedFileCountLimit: null,
                    retainedFileTimeLimit: new TimeSpan(retainedFileTimeLimitDays, 0, 0, 0)
                ))
                .WriteTo.EventLog("Expert Estimation Server",
                    manageEventSource: true,
                    outputTemplate: outputTemplate,
                    restrictedToMinimumLevel: LogEventLevel.Fatal);

            // Service passes true here only for an interactive run with redirected output, which
            // gets the plain console writer at Information. Otherwise an interactive run gets the
            // themed asynchronous console, and a real service gets no console sink.
            if (isDuringInstall)
            {
                serilogConfig.WriteTo.StockStandardConsole(LogEventLevel.Information);
            }
            else if (outputToConsole)
            {
                serilogConfig.WriteTo.Async(wt => wt.Console(
                    outputTemplate: outputTemplate,
                    theme: SystemConsoleTheme.Literate));
            }

            // The enrichers supply the ProcessId and ThreadId properties that the output template
            // prints.
            Serilog.Log.Logger = serilogConfig.Enrich.WithThreadId().Enrich.WithProcessId().CreateLogger();
        }
    }
}
