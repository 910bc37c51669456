/*
 * Builds the shared Serilog configuration: settings read from the application config file, a
 * minimum level set by the shared level switch, and machine, process, thread and user enrichers.
 * Callers add their own sinks and create the logger.
 */
using Calretec.ExpertEstimation.Constants;
using Serilog;
using System;

namespace Calretec.ExpertEstimation.Logging
{
    public static class CommonLogConfiguration
    {
        /// <summary>
        /// Renders the level as three capitals, such as INF, strings in the message without quotes,
        /// and structured values as JSON.
        /// </summary>
        public const string LogOutputTemplate =
            "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} " +
            "<{ProcessId}>({ThreadId}) [{Level:u3}] {Message:lj} " +
            "{NewLine}{Exception}";

        /// <summary>
        /// Setup default logging configuration...
        /// </summary>
        /// <returns>Configured Serilog log configuration...</returns>
        public static LoggerConfiguration Configure()
        {
            return new LoggerConfiguration()
                .ReadFrom.AppSettings()
                .MinimumLevel.ControlledBy(CommonConstants.LogAdjuster)
                .Enrich.WithMachineName()
                .Enrich.With<Serilog.Enrichers.ProcessNameEnricher>()
                .Enrich.WithProperty(
                    "ProcessorCount",
                    Environment.ProcessorCount)
                .Enrich.WithProcessId()
                .Enrich.WithThreadId()
                .Enrich.WithEnvironmentUserName();
        }
    }
}
