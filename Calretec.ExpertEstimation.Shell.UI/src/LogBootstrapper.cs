/*
 * Sets up the process-wide Serilog logger with two asynchronous rolling file sinks: one receives
 * every event that passes the shared level switch, and the other receives only errors. Bootstrap
 * builds on the base configuration from Configure, which reads app settings and adds enrichers,
 * then stores the result in the static Log.Logger that the rest of the shell logs through. Events
 * logged before Bootstrap runs are not written to these files.
 */
using System;
using System.IO;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Enrichers;
using Serilog.Events;
using Serilog.Formatting;


namespace Calretec.ExpertEstimation.Shell.UI
{
    public class LogBootstrapper
    {
        /// <summary>
        /// The ProcessId and ThreadId tokens are filled by the enrichers that Configure and
        /// Bootstrap add.
        /// </summary>
        private const string LogOutputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} <{ProcessId}>({ThreadId}) [{Level:u3}] {Message:lj} {NewLine}{Exception}";
        /// <summary>
        /// Old files are pruned by age alone, because retainedFileCountLimit is null.
        /// </summary>
        private const int RetainedFileTimeLimitDays = 14;

        /// <summary>
        /// Both sinks set blockWhenFull to false with a 10,000-event buffer, so events beyond a
        /// full buffer are dropped rather than stalling the caller. Each file rolls daily or at
        /// 20,480,000 bytes, and shared set to true lets several processes write to the same file.
        /// </summary>
        public static void Bootstrap(string fullLogFilePath, string errorLogFilePath)
        {
            // LogAdjuster is a shared switch, so the level can be changed at run time without
            // rebuilding the logger.
            Log.Logger = Configure()
                .MinimumLevel.ControlledBy(Constants.LogAdjuster)
                .WriteTo.Async(a => a.File(
                        fullLogFilePath,
                        outputTemplate: LogOutputTemplate,
                        retainedFileTimeLimit: TimeSpan.FromDays(RetainedFileTimeLimitDays),
                        rollingInterval: RollingInterval.Day,
                        rollOnFileSizeLimit: true,
                        retainedFileCountLimit: null,
                        fileSizeLimitBytes: 20480000,
                        shared: true), 
                    blockWhenFull: false,
                    bufferSize: 10000)
                .WriteTo.Async(a => a.File(
                        errorLogFilePath,
                        LogEventLevel.Error,
                        outputTemplate: LogOutputTemplate,
                        retainedFileTimeLimit: TimeSpan.FromDays(RetainedFileTimeLimitDays),
                        rollingInterval: RollingInterval.Day,
                        rollOnFileSizeLimit: true,
                        retainedFileCountLimit: null,
                        fileSizeLimitBytes: 20480000,
                        shared: true), 
                    blockWhenFull: false,
                    bufferSize: 10000)
                .Enrich.WithThreadId()
                .Enrich.WithProcessId()
                .CreateLogger();
        }

        /// <summary>
        /// ProcessorCount is attached to every event as a plain value, because destructureObjects
        /// is false.
        /// </summary>
        private static LoggerConfiguration Configure()
        {
            // AppSettings is read first, so the level switch set after it takes precedence over
            // any minimum level from config.
            return new LoggerConfiguration()
                .ReadFrom.AppSettings()
                .MinimumLevel.ControlledBy(Constants.LogAdjuster)
                .Enrich.WithMachineName()
                .Enrich.WithProcessId()
                .Enrich.WithThreadId()
                .Enrich.With<ProcessNameEnricher>()
                .Enrich.WithEnvironmentUserName()
                .Enrich.WithProperty("ProcessorCount", Environment.ProcessorCount, false);
        }
    }
}
