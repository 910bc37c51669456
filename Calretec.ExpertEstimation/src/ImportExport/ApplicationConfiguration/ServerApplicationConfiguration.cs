/*
 * Holds server settings as plain strings, one property per setting. They cover ESENT database
 * limits, folder and web addresses, cache cleanup timing, logging limits, import and export
 * limits, and startup behaviour. Nothing here parses or checks a value, so numeric, boolean and
 * time settings stay as text until some consumer converts them.
 */
namespace Calretec.ExpertEstimation.ImportExport.ApplicationConfiguration
{
    /// <summary>
    /// No property has an initializer, so an unset setting is null and can be told apart from an
    /// empty string.
    /// </summary>
    public class ServerApplicationConfiguration
    {
        public string EsentMaxVerPages { get; set; }

        public string EsentLogFileSize { get; set; }

        public string CustomisedBaseFolderPath { get; set; }

        public string BaseAddress { get; set; }

        public string BaseWebUrl { get; set; }

        public string CleanupPeriod { get; set; }

        public string CleanupExpiryAge { get; set; }

        public string FormulaFactoryCleanupPeriod { get; set; }

        public string FormulaFactoryExpiryTime { get; set; }

        public string FormulaFactorySkipCache { get; set; }

        public string ExpressionParserCleanupPeriod { get; set; }

        public string ExpressionParserExpiryTime { get; set; }

        public string NancyApiEnabled { get; set; }

        public string NancyFeatureToggle { get; set; }

        public string UseCommitLock { get; set; }

        public string RunInMemory { get; set; }

        public string KeepAliveHeartBeat { get; set; }

        public string DisableScheduledCalculationsOnStartup { get; set; }
        
        public string ServiceCallTimeout { get; set; }

        public string ExportDiskSpaceFactor { get; set; }

        public string ImportDiskSpaceFactor { get; set; }

        /// <summary>
        /// The unit appears only in the property name, here hours; the stored text has no unit of
        /// its own.
        /// </summary>
        public string ProjectArchiveScanPeriodInHours { get; set; }
        
        public string ProcessorMultiplier { get; set; }
        
        public string EsentMaxTemporaryTables { get; set; }
        
        public string EsentMaxSessions { get; set; }
        
        /// <summary>
        /// This setting and the next one name their units, bytes and days, in the property name
        /// only.
        /// </summary>
        public string LogFileSizeLimitBytes { get; set; }
        
        public string LogFileRetainedFileTimeLimitDays { get; set; }

        public string RunInMinutes { get; set; }

        public string UseAlternativeAdminGroupDetection { get; set; }

        public string ServiceStartTimeoutWait { get; set; }

        public string EnablePerformanceCounters { get; set; }

        public string MaxConcurrentExports { get; set; }

        public string MaxConcurrentImports { get; set; }

        public string EnvironmentName { get; set; }

        public string CheckDatabaseVersionOnStartup { get; set; }
    }
}
