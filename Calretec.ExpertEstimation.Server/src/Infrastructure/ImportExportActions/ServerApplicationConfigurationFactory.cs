/*
 * Builds a ServerApplicationConfiguration snapshot of the application settings for export by
 * reading each setting through the injected settings provider. Every property gets the value that
 * GetValueByKey returns for its key. Nothing is parsed, validated or given a fallback here, so a
 * missing key shows up as whatever the provider returns for it. Values are read on each call, so
 * two calls can differ if the underlying settings change between them.
 */
using Calretec.ExpertEstimation.ImportExport.ApplicationConfiguration;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public class ServerApplicationConfigurationFactory : IServerApplicationConfigurationFactory
    {
        /// <summary>
        /// This provider is the only source of every value; the factory keeps no cached copy of its
        /// own.
        /// </summary>
        private readonly IApplicationSettingsProvider _appSettings;

        /// <summary>
        /// The provider is stored as given. A null provider is not checked here and would fail only
        /// on the first GetValueByKey call.
        /// </summary>
        public ServerApplicationConfigurationFactory(IApplicationSettingsProvider appSettings)
        {
            _appSettings = appSettings;
        }

        /// <summary>
        /// Key names match the property names except for the two Nancy entries, whose keys contain
        /// a dot ("Nancy.APIEnabled", "Nancy.FeatureToggle"). Renaming a property does not change
        /// the key it reads. A new setting needs both a property and a line here before it is
        /// carried into the export.
        /// </summary>
        public ServerApplicationConfiguration GetServerApplicationConfigurationForExport()
        {
            // Thirty-five settings are copied. Any property of ServerApplicationConfiguration not
            // named here keeps its default value.
            return new ServerApplicationConfiguration
            {
                BaseAddress = _appSettings.GetValueByKey("BaseAddress"),
                BaseWebUrl = _appSettings.GetValueByKey("BaseWebUrl"),
                CustomisedBaseFolderPath = _appSettings.GetValueByKey("CustomisedBaseFolderPath"),
                EsentLogFileSize = _appSettings.GetValueByKey("EsentLogFileSize"),
                EsentMaxVerPages = _appSettings.GetValueByKey("EsentMaxVerPages"),
                NancyApiEnabled = _appSettings.GetValueByKey("Nancy.APIEnabled"),
                NancyFeatureToggle = _appSettings.GetValueByKey("Nancy.FeatureToggle"),
                UseCommitLock = _appSettings.GetValueByKey("UseCommitLock"),
                RunInMemory = _appSettings.GetValueByKey("RunInMemory"),
                DisableScheduledCalculationsOnStartup = _appSettings.GetValueByKey("DisableScheduledCalculationsOnStartup"),
                CleanupPeriod = _appSettings.GetValueByKey("CleanupPeriod"),
                CleanupExpiryAge = _appSettings.GetValueByKey("CleanupExpiryAge"),
                FormulaFactoryCleanupPeriod = _appSettings.GetValueByKey("FormulaFactoryCleanupPeriod"),
                FormulaFactoryExpiryTime = _appSettings.GetValueByKey("FormulaFactoryExpiryTime"),
                FormulaFactorySkipCache = _appSettings.GetValueByKey("FormulaFactorySkipCache"),
                ExpressionParserCleanupPeriod = _appSettings.GetValueByKey("ExpressionParserCleanupPeriod"),
                ExpressionParserExpiryTime = _appSettings.GetValueByKey("ExpressionParserExpiryTime"),
                KeepAliveHeartBeat = _appSettings.GetValueByKey("KeepAliveHeartBeat"),
                ServiceCallTimeout = _appSettings.GetValueByKey("ServiceCallTimeout"),
                ImportDiskSpaceFactor = _appSettings.GetValueByKey("ImportDiskSpaceFactor"),
                ExportDiskSpaceFactor = _appSettings.GetValueByKey("ExportDiskSpaceFactor"),
                ProjectArchiveScanPeriodInHours = _appSettings.GetValueByKey("ProjectArchiveScanPeriodInHours"),
                ProcessorMultiplier = _appSettings.GetValueByKey("ProcessorMultiplier"),
                EsentMaxTemporaryTables = _appSettings.GetValueByKey("EsentMaxTemporaryTables"),
                EsentMaxSessions = _appSettings.GetValueByKey("EsentMaxSessions"),
                LogFileSizeLimitBytes = _appSettings.GetValueByKey("LogFileSizeLimitBytes"),
                LogFileRetainedFileTimeLimitDays = _appSettings.GetValueByKey("LogFileRetainedFileTimeLimitDays"),
                RunInMinutes = _appSettings.GetValueByKey("RunInMinutes"),
                UseAlternativeAdminGroupDetection = _appSettings.GetValueByKey("UseAlternativeAdminGroupDetection"),
                ServiceStartTimeoutWait = _appSettings.GetValueByKey("ServiceStartTimeoutWait"),
                EnablePerformanceCounters = _appSettings.GetValueByKey("EnablePerformanceCounters"),
                MaxConcurrentExports = _appSettings.GetValueByKey("MaxConcurrentExports"),
                MaxConcurrentImports = _appSettings.GetValueByKey("MaxConcurrentImports"),
                EnvironmentName = _appSettings.GetValueByKey("EnvironmentName"),
                CheckDatabaseVersionOnStartup = _appSettings.GetValueByKey("CheckDatabaseVersionOnStartup")
            }; ;
        }
    }
}
