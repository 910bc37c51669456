/*
 * Fills in an ESENT Instance's parameters before Init. Its directories come from one working
 * directory, its logging settings are fixed, and four tunables are read from application settings.
 * Each tunable is held within a minimum, maximum and default kept as constants here.
 * EsentOperations calls it for both its compaction and its recovery instances.
 */
using System;
using System.IO;
using Microsoft.Isam.Esent.Interop;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public static class EsentConfiguration
    {
        private const Int32 MinimumMaxVerPages = 2 * 1024;
        private const Int32 MaximumMaxVerPages = 32 * 1024;
        private const Int32 DefaultMaxVerPages = 8192;

        private const Int32 MinimumLogFileSize = 5120;
        private const Int32 MaximumLogFileSize = 1024 * 64;
        private const Int32 DefaultLogFileSize = 5120;

        private const Int32 MinimumMaxTemporaryTables = 10;
        private const Int32 MaximumMaxTemporaryTables = 5 * 1024;
        private const Int32 DefaultMaxTemporaryTables = 1024;

        private const Int32 MinimumMaxSessions = 10;
        private const Int32 MaximumMaxSessions = 8192;
        private const Int32 DefaultMaxSessions = 4096;

        public static void Apply(Instance instance, String workingDirectory)
        {
            // Logs, system files and temp files go into subfolders, while recovery looks for
            // databases in the working directory itself.
            instance.Parameters.AlternateDatabaseRecoveryDirectory = workingDirectory;
            instance.Parameters.LogFileDirectory = Path.Combine(workingDirectory, "Logs");
            instance.Parameters.SystemDirectory = Path.Combine(workingDirectory, "System");
            instance.Parameters.TempDirectory = Path.Combine(workingDirectory, "Temp");

            // Logging
            instance.Parameters.CircularLog = true;
            // Lets ESENT create the Logs, System and Temp folders on first use instead of failing
            // when they are absent.
            instance.Parameters.CreatePathIfNotExist = true;
            instance.Parameters.DbExtensionSize = DefaultMaxTemporaryTables;

            // Databases
            instance.Parameters.MaxCursors = MinimumMaxVerPages;

            instance.Parameters.MaxSessions = GetParameterValue(
                "EsentMaxSessions",
                MinimumMaxSessions,
                MaximumMaxSessions,
                DefaultMaxSessions);

            instance.Parameters.MaxVerPages = GetParameterValue(
                "EsentMaxVerPages",
                MinimumMaxVerPages,
                MaximumMaxVerPages,
                DefaultMaxVerPages);
            // Stops ESENT from writing informational entries to the event log.
            instance.Parameters.NoInformationEvent = true;

            // ESENT measures log file size in kilobytes, so the default 5120 is 5 MB and the cap
            // is 64 MB.
            instance.Parameters.LogFileSize = GetParameterValue(
                "EsentLogFileSize",
                MinimumLogFileSize,
                MaximumLogFileSize,
                DefaultLogFileSize);

            instance.Parameters.MaxTemporaryTables = GetParameterValue(
                "EsentMaxTemporaryTables",
                MinimumMaxTemporaryTables,
                MaximumMaxTemporaryTables,
                DefaultMaxTemporaryTables);
        }

        /// <summary>
        /// Reads a setting and bounds it, but not symmetrically. For EsentMaxVerPages, a value of
        /// 1000 (below 2048) falls back to the default 8192, 40000 is capped at 32768, and 4000 is
        /// kept as it is.
        /// </summary>
        private static Int32 GetParameterValue(String appSettingsKey, Int32 minimumValue, Int32 maximumValue, Int32 defaultValue)
        {
            var value = ApplicationConfigurationHelper.GetValueOrDefault(appSettingsKey, defaultValue);
            if (value < minimumValue)
            {
                return defaultValue;
            }
            else if (value > maximumValue)
            {
                return maximumValue;
            }

            return value;
        }
    }
}
