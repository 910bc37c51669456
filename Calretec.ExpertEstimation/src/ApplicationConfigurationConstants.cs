/*
 * Setting-name strings and compile-time default values, held as constants in one static class.
 * Most names use nameof, so the stored string is exactly the identifier: renaming such a constant
 * silently changes the key it looks up. A few keys are written as literals, either because they
 * contain a dot or because the string differs from the constant name. Defaults for addresses, the
 * certificate, the environment name and two cleanup periods sit at the end. Because these are
 * const, their values are copied into every assembly that uses them at build time, so a changed
 * default reaches dependents only after they are rebuilt.
 */
using Calretec.ExpertEstimation.Enums;
using System.Security.Cryptography.X509Certificates;

namespace Calretec.ExpertEstimation
{
    public static class ApplicationConfigurationConstants
    {
        public const string AppSettings = "appSettings";

        /// <summary>
        /// These four literals happen to equal their constant names, but renaming a constant here
        /// leaves its key unchanged, unlike the nameof keys further down.
        /// </summary>
        public const string EsentMaxVerPages = "EsentMaxVerPages";
        public const string EsentLogFileSize = "EsentLogFileSize";
        public const string EsentMaxTemporaryTables = "EsentMaxTemporaryTables";
        public const string EsentMaxSessions = "EsentMaxSessions";
        
        public const string CustomisedBaseFolderPath = "CustomisedBaseFolderPath";
        
        /// <summary>
        /// The dot in these key strings means nameof cannot produce them, so the constant names and
        /// key strings differ.
        /// </summary>
        public const string NancyApiEnabled = "Nancy.APIEnabled";
        public const string NancyFeatureToggle = "Nancy.FeatureToggle";
        public const string UseCommitLock = "UseCommitLock"; 
        /// <summary>
        /// Address, URL and certificate keys; each has a matching Default value near the end of the
        /// class.
        /// </summary>
        public const string BaseAddress = "BaseAddress";
        public const string BaseWebUrl = "BaseWebUrl";
        public const string BaseHttpsWebUrl = "BaseHttpsWebUrl";
        public const string SecurityCertificate = "SecurityCertificate";
        public const string SecurityCertificateName = "SecurityCertificateName";
        public const string SecurityCertificateStore = "SecurityCertificateStore";
        public const string DisableScheduledCalculationsOnStartup = nameof(DisableScheduledCalculationsOnStartup);
        public const string KeepAliveHeartBeat = nameof(KeepAliveHeartBeat);

        // Formula Functions
        public const string FormulaFactoryCleanupPeriod = nameof(FormulaFactoryCleanupPeriod);
        public const string FormulaFactoryExpiryTime = nameof(FormulaFactoryExpiryTime);
        public const string FormulaFactorySkipCache = nameof(FormulaFactorySkipCache);

        // Expression Parser
        public const string ExpressionParserCleanupPeriod = nameof(ExpressionParserCleanupPeriod);
        public const string ExpressionParserExpiryTime = nameof(ExpressionParserExpiryTime);

        // Cache
        public const string CleanupPeriod = nameof(CleanupPeriod);
        public const string CleanupExpiryAge = nameof(CleanupExpiryAge);

        public const string RunInMemory = nameof(RunInMemory);
        public const string ServiceCallTimeout = nameof(ServiceCallTimeout);

        // Database Archiver
        public const string ExportDiskSpaceFactor = nameof(ExportDiskSpaceFactor);
        public const string ImportDiskSpaceFactor = nameof(ImportDiskSpaceFactor);
        public const string ProcessorMultiplier = nameof(ProcessorMultiplier);
        public const string RunInMinutes = nameof(RunInMinutes);
        public const string ProjectArchiveScanPeriodInHours = nameof(ProjectArchiveScanPeriodInHours);
        public const string UseAlternativeAdminGroupDetection = nameof(UseAlternativeAdminGroupDetection);
        public const string ServiceStartTimeoutWait = nameof(ServiceStartTimeoutWait);
        public const string LogFileSizeLimitBytes = nameof(LogFileSizeLimitBytes);
        public const string LogFileRetainedFileTimeLimitDays = nameof(LogFileRetainedFileTimeLimitDays);
        public const string EnablePerformanceCounters = nameof(EnablePerformanceCounters);
        public const string MaxConcurrentExports = nameof(MaxConcurrentExports);
        public const string MaxConcurrentImports = nameof(MaxConcurrentImports);
        public const string BulkAddProjectDataOnMassImport = nameof(BulkAddProjectDataOnMassImport);
        public const string EnvironmentName = nameof(EnvironmentName);
        
        public const string UseDefinedProxySettings = nameof(UseDefinedProxySettings);

        /// <summary>
        /// The constant name ends in Key but the string does not, so look this setting up through
        /// the constant, not by retyping the constant's name.
        /// </summary>
        public const string DispatcherTimerDurationKey = "DispatcherTimerDuration";
        public const string SkipSplashScreen = nameof(SkipSplashScreen);

        public const string DisableCache = nameof(DisableCache);

        /// <summary>
        /// When set, will check server database version on server start up instead of every request.
        /// </summary>
        public const string CheckDatabaseVersionOnStartup = nameof(CheckDatabaseVersionOnStartup);

        public const string ServerProcessPriorityClass = nameof(ServerProcessPriorityClass);
        
        public const string EntraClientId = nameof(EntraClientId);

        /// <summary>
        /// Fallback values; the connection address targets localhost, and the plus host in the web
        /// URLs is the HTTP.sys wildcard that matches any host name.
        /// </summary>
        public const string DefaultBaseAddress = "net.tcp://localhost:5001/";
        public const string DefaultBaseWebUrl = "http://+:1234";
        public const string DefaultBaseHttpsWebUrl = "https://+:1236";
        public const string DefaultSecurityCertificateName = "CalretecExpertEstimationServerSelfSigned";


        /// <summary>
        /// A const of enum type is allowed because enum values are compile-time constants.
        /// </summary>
        public const SecurityCertificateConfiguration DefaultSecurityCertificate = SecurityCertificateConfiguration.Enabled;
        /// <summary>
        /// LocalMachine is the machine-wide certificate store rather than the current user's store.
        /// </summary>
        public const StoreLocation DefaultSecurityCertificateStore = StoreLocation.LocalMachine;
        public const string DefaultEnvironmentName = "Dev";
        /// <summary>
        /// Both cleanup defaults are 15; the unit is whatever the code reading the matching key
        /// applies.
        /// </summary>
        public const int DefaultFormulaFactoryCleanupPeriod = 15;
        public const int DefaultExpressionParserCleanupPeriod = 15;
    }
}
