/*
 * Replaces the global Serilog logger with one built on the shared base configuration and three
 * file sinks that differ only in path and minimum level. Each sink is wrapped in Async, so events
 * are queued and written on a background worker rather than on the calling thread. A Warning
 * event, for example, lands in the information and debug files but not the error file.
 */
using System;
using Serilog;
using Serilog.Events;
using Calretec.ExpertEstimation.Logging;

namespace Calretec.ExpertEstimation.Client
{
    /// <summary>
    /// Sets up the client's logging: a daily log of information and above, one of errors only and
    /// one of everything the level switch lets through (debug), each pruned after 14 days.
    /// </summary>
    public static class ClientLogBootstrapper
    {
        /// <summary>
        /// Age is the only pruning rule, because every sink passes retainedFileCountLimit: null,
        /// which removes Serilog's cap on the number of kept files.
        /// </summary>
        private const int RetainedFileTimeLimitDays = 14;
        /// <summary>
        /// 20,480,000 bytes per file; with rollOnFileSizeLimit a full file starts a numbered
        /// continuation for the same day instead of dropping further events.
        /// </summary>
        private const long FileSizeLimitBytes = 20480000;

        /// <summary>
        /// Must run before code logs through the static Log, or those events go to whatever logger
        /// was set before.
        /// </summary>
        public static void Bootstrap(string loggingPath, string errorLoggingPath, string debugLoggingPath)
        {
            // shared: true lets more than one process append to the same file; queued events reach
            // disk only once the background worker writes them.
            Log.Logger = CommonLogConfiguration.Configure()
                .WriteTo.Async(a => a.File(loggingPath, LogEventLevel.Information, CommonLogConfiguration.LogOutputTemplate,
                    fileSizeLimitBytes: FileSizeLimitBytes, shared: true, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true,
                    retainedFileCountLimit: null, retainedFileTimeLimit: TimeSpan.FromDays(RetainedFileTimeLimitDays)))
                .WriteTo.Async(a => a.File(errorLoggingPath, LogEventLevel.Error, CommonLogConfiguration.LogOutputTemplate,
                    fileSizeLimitBytes: FileSizeLimitBytes, shared: true, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true,
                    retainedFileCountLimit: null, retainedFileTimeLimit: TimeSpan.FromDays(RetainedFileTimeLimitDays)))
                .WriteTo.Async(a => a.File(debugLoggingPath, LogEventLevel.Verbose, CommonLogConfiguration.LogOutputTemplate,
                    fileSizeLimitBytes: FileSizeLimitBytes, shared: true, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true,
                    retainedFileCountLimit: null, retainedFileTimeLimit: TimeSpan.FromDays(RetainedFileTimeLimitDays)))
                .CreateLogger();
        }
    }
}
