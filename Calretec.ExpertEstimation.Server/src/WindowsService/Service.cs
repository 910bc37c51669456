/*
 * Process entry point and Windows service in one class. Main reads the command-line switches, sets
 * up logging, builds the container, and then either hands the service to the service control
 * manager through ServiceBase.Run or drives OnStart and OnStop itself for console, test, export,
 * import and command runs. Static fields carry state from the static entry path into the instance
 * callbacks: _isUserInteractive decides whether status is reported to the control manager.
 * _startablesEnabled must be set before BuildIoC, because it chooses the container build options,
 * the source of the logging level, and whether OnStart launches startables and the Nancy host.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Integration.Wcf;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Diagnostics;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Logging;
using Calretec.ExpertEstimation.Logging.Extensions;
using Calretec.ExpertEstimation.Server.Import;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites;
using Serilog;
using System;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceProcess;

namespace Calretec.ExpertEstimation.Server.WindowsService
{
    public class Service : ServiceBase
    {
        /// <summary>
        /// Created only in OnStart when startables are enabled; otherwise it stays null, which is
        /// why OnStop disposes it with ?.
        /// </summary>
        private NancyServiceHost _nancyServiceHost;
        private static string _serverVersion;
        /// <summary>
        /// When true, OnStart skips the SetServiceStatus calls, because no control-manager handle
        /// exists outside a real service run.
        /// </summary>
        private static bool _isUserInteractive;
        /// <summary>
        /// Default wait hint for the start-pending report, used when the ServiceStartTimeoutWait
        /// config key is absent.
        /// </summary>
        private const int DefaultDxWaitHint = 100000;
        /// <summary>
        /// Cleared for import, export, command and test runs. It then skips the startables and the
        /// web host, and the logging level falls back to Information instead of being read from the
        /// repository.
        /// </summary>
        private bool _startablesEnabled = true;
        private const int DefaultServerProcessPriorityClass = 10; //Above Normal
        /// <summary>
        /// Win32 call that reports start-pending and running states. It is called only when the
        /// process was started by the control manager.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool SetServiceStatus(IntPtr handle, ref ServiceStatus serviceStatus);

        /// <summary>
        /// Must match the ServiceName in ProjectInstaller.
        /// </summary>
        public Service()
        {
            this.ServiceName = "Expert Estimation Server";
        }

        /// <summary>
        /// MainInternal rethrows after flushing its own log, so these closing lines run only when
        /// it returns an exit code.
        /// </summary>
        private static int Main(string[] args)
        {
            var exitCode = MainInternal(args);
            Log.Warning("Server Service has successfully stopped.");
            Log.CloseAndFlush();
            return exitCode;
        }

        private static int MainInternal(string[] args)
        {
            // Both log files sit in the application base directory, not in the current working
            // directory.
            var codeBase = AppDomain.CurrentDomain.BaseDirectory;

            var logFilePath = System.IO.Path.Combine(codeBase, "EEServer.eelog");

            var errorLogFilePath = System.IO.Path.Combine(codeBase, "EEServer_Error.eelog");

            // Mono reports false for every process; under Mono a service runs through mono-service,
            // which never calls Main, so reaching Main there means a console start.
            _isUserInteractive = Environment.UserInteractive || Type.GetType("Mono.Runtime") != null;

            // Read once up front. Input redirection decides whether the interactive key loop is
            // allowed. Output redirection, together with an interactive start, selects the
            // install-style console sink.
            var inputRedirected = Console.IsInputRedirected;
            var outputRedirected = Console.IsOutputRedirected;

            ServerProtoBufInit.Init();

            // Declared outside the try so the catch block can tell whether an import or export run
            // failed.
            bool export = false;
            bool import = false;
            bool command = false;
            bool runFromScript = false;

            try
            {
                // Each switch only sets a flag, and arguments Mono.Options does not recognise are
                // returned by Parse and ignored here. "script" also forces interactive mode. Both
                // "script" and "interactive" suppress the yes/no prompt before an import.
                bool test = false;
                var p = new Mono.Options.OptionSet {
                    { "test", _ => test = true },
                    { "export", _ => export = true },
                    { "import", _ => import = true },
                    { "command", _ => command = true },
                    { "interactive", _ => runFromScript = true },
                    { "script", _ => { _isUserInteractive = true; runFromScript = true; } },
                };

                p.Parse(args);

                bool outputToConsole = _isUserInteractive;

                ServerLogBootstrapper.Bootstrap(logFilePath, errorLogFilePath, _isUserInteractive && outputRedirected, outputToConsole);

                var service = new Service();

                // Test mode returns before the container is built, so IoC.Container stays null for
                // the whole run.
                if (test)
                {
                    return TestServer(service);
                }

                _serverVersion = service.GetType()
                    .Assembly.GetName().Version.ToString();

                // Example: "--import" makes this false, so the container is built without starting
                // IStartable components and logging stays at Information.
                service._startablesEnabled = !(import || export || command || test);
                if (import)
                {
                    // A declined prompt exits before PreImport and before any container exists.
                    if (!runFromScript && !AskUserToContinueWithImport())
                    {
                        return ExitCodes.DefaultFailure;
                    }
                    else if(!runFromScript){
                        Log.Information("User initiated import.");
                    }

                    // PreImport runs before BuildIoC. A false result ends the run with its own
                    // exit code.
                    if (!ImportExportService.PreImport())
                    {
                        return ExitCodes.PreImportFailed;
                    }
                }

                // Import must be known at build time because it chooses which import schedule
                // service gets registered; the product selector's pipe (command) may import too.
                BuildIoC(service, import || command);

                // Interactive runs never reach ServiceBase.Run. They drive OnStart and OnStop
                // themselves.
                if (_isUserInteractive)
                {
                    return RunServiceAsUserInteractive(inputRedirected, export, import, command, service);
                }

                Log.Information("Starting server version {ServerVersion}...", _serverVersion);

                // Blocks while the control manager calls OnStart and OnStop, and returns once the
                // service has stopped.
                ServiceBase.Run(service);

                return ExitCodes.Success;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Unhandled exception");

                // Pauses so a console user can read the error. The pause is skipped when input is
                // redirected or for import and export, so scripted runs are not left waiting for a
                // key.
                if (Environment.UserInteractive && !Console.IsInputRedirected && !(import || export))
                {
                    Log.Information("Press any key to exit...");
                    Console.ReadKey();
                }

                Log.Warning("Server service has unexpectedly stopped.");
                Log.CloseAndFlush();
                // Rethrowing after the flush ends the process with the exception rather than an
                // exit code.
                throw;
            }
        }

        /// <summary>
        /// Accepts "y" or "yes" in any letter case. Anything else, including null when console
        /// input has ended, aborts the import.
        /// </summary>
        private static bool AskUserToContinueWithImport()
        {
            Log.Warning("Expert Estimation Mass Import");
            Log.Warning("=============================");
            Log.Warning("The existing Expert Estimation database will be archived,");
            Log.Warning("and a {new} database created. Projects in the current", "new");
            Log.Warning("database will not be imported into the {new} database.", "new");
            Log.Warning("Do you want to {continue}? (y/{no})", "Continue", "n");
            
            var userInput = Console.ReadLine();

            Log.Warning("User Input: {userInput}", userInput);

            if (userInput?.ToUpper() == "YES" || userInput?.ToUpper() == "Y")
            {
                return true;
            }

            Log.Warning("Mass Import aborted by user. User Input did not match '{yes}' or '{y}'", "yes", "y");
            return false;
        }

        private static int RunServiceAsUserInteractive(bool isInputRedirected, bool export, bool import, bool command, Service service)
        {
            // The plain interactive run waits on Console.ReadKey, which cannot read from
            // redirected input. Export, import and command runs never reach that loop, so they are
            // allowed.
            if(isInputRedirected && !(export || import || command))
            {
                Log.Error("Interactive mode with a redirected input is not supported");
                return ExitCodes.InteractiveModelWithRedirectedInputFailure;
            }

            Log.Information("Starting server (interactive) version {ServerVersion}...", _serverVersion);

            // Command mode never calls OnStart. OnStop runs only if the product selector server
            // reports that it started databases, so stoppers and disposal happen only after real
            // work.
            if (command)
            {
                var productSelectorCommandServer = new ProductSelectorCommandServer();
                productSelectorCommandServer.RunAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                if (productSelectorCommandServer.HaveDatabasesBeenStarted)
                {
                    service.OnStop();
                }

                return ExitCodes.Success;
            }
            
            // _isUserInteractive is true here, so OnStart skips the status reports and returns
            // before reporting running.
            service.OnStart(new string[0]);

            if (export)
            {
                return PerformExport(service);
            }
            else if (import)
            {
                return PerformImport(service);
            }

            // When the level is above Information, the prompt is raised to Warning so the user
            // still sees it.
            if (Log.IsEnabled(Serilog.Events.LogEventLevel.Information))
            {
                Log.Information("Press Q to exit...");
            }
            else
            {
                Log.Warning("Press Q to exit...");
            }

            ConsoleKeyInfo keyInfo;
            do
            {
                // Keys other than Q are read and ignored.
                keyInfo = Console.ReadKey();
            }
            while (keyInfo.Key != ConsoleKey.Q);

            Log.Information("Stopping server (interactive)...");
            service.OnStop();

            return ExitCodes.Success;
        }

        /// <summary>
        /// Exit codes: Success maps to Success, ErrorContinue to NonFatalError, and every other
        /// result to DefaultFailure. The stored logging level is set to Warning before the stop, so
        /// the next normal start reads Warning from the repository.
        /// </summary>
        private static int PerformImport(Service service)
        {
            // Blocks on the asynchronous import. It runs after OnStart, with startables disabled.
            var importResult = ImportExportService.ImportAsync(FolderPaths.Exports, null, null, System.Threading.CancellationToken.None).GetAwaiter().GetResult();
            ResetLoggingToWarning();
            service.OnStop();

            if (importResult == Server.Infrastructure.ImportExportActions.ImportActionResult.Success)
            {
                return ExitCodes.Success;
            }
            else if (importResult == Server.Infrastructure.ImportExportActions.ImportActionResult.ErrorContinue)
            {
                return ExitCodes.NonFatalError;
            }

            return ExitCodes.DefaultFailure;
        }

        /// <summary>
        /// The export reports a plain bool, true mapping to Success and false to DefaultFailure.
        /// The service is stopped either way before the code is returned.
        /// </summary>
        private static int PerformExport(Service service)
        {
            var exportResult = ImportExportService.ExportAsync(FolderPaths.Exports, null, null, System.Threading.CancellationToken.None).GetAwaiter().GetResult();
            service.OnStop();

            return exportResult ? ExitCodes.Success : ExitCodes.DefaultFailure;
        }

        /// <summary>
        /// For a mass import with the BulkAddProjectDataOnMassImport key absent, the default of
        /// true applies, so the bulk schedule service is registered as a single shared instance.
        /// Any other run gets the regular service, with one instance per lifetime scope.
        /// </summary>
        private static void BuildIoC(Service service, bool massImport)
        {
            IoC.LetThereBeIoC(service._startablesEnabled ? ContainerBuildOptions.None : ContainerBuildOptions.IgnoreStartableComponents,
                builder =>
                {
                    bool bulkAddProjectDataDuringMassImportEnabled =
                            ApplicationConfigurationHelper.GetValueOrDefault(key: "BulkAddProjectDataOnMassImport", defaultValue: true);

                    if (massImport && bulkAddProjectDataDuringMassImportEnabled)
                    {
                        Log.Information("Mass import and bulk project metadata add enabled.");

                        builder.RegisterType<Domain.Services.ImportExport.BulkImportProjectScheduleDomainService>()
                            .As<Domain.Services.ImportExport.IImportProjectScheduleDomainService>()
                            .SingleInstance();
                    }
                    else
                    {
                        builder.RegisterType<Domain.Services.ImportExport.ImportProjectScheduleDomainService>()
                            .As<Domain.Services.ImportExport.IImportProjectScheduleDomainService>()
                            .InstancePerLifetimeScope();
                    }
                });

            // This must follow the build, because reading the level from the repository resolves
            // from the container.
            ApplyLoggingLevel(service._startablesEnabled);
        }

        /// <summary>
        /// Maps a numeric priority from configuration to a process priority class. An unlisted
        /// value such as 7 logs a warning and falls back to AboveNormal.
        /// </summary>
        private System.Diagnostics.ProcessPriorityClass MapPriorityIntToProcessPriorityClass(int priority)
        {
            switch (priority)
            {
                case 4:
                    return System.Diagnostics.ProcessPriorityClass.Idle;
                case 6:
                    return System.Diagnostics.ProcessPriorityClass.BelowNormal;
                case 8:
                    return System.Diagnostics.ProcessPriorityClass.Normal;
                case 10:
                    return System.Diagnostics.ProcessPriorityClass.AboveNormal;
                case 13:
                    return System.Diagnostics.ProcessPriorityClass.High;
                case 24:
                    return System.Diagnostics.ProcessPriorityClass.RealTime;
                default:
                    Log.Warning($"Priority of {{Priority}} is not valid and cannot be mapped. Default of {DefaultServerProcessPriorityClass} (Above Normal) has been assumed.", priority);
                    return System.Diagnostics.ProcessPriorityClass.AboveNormal;
            }
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // The same status value is reused below for the running report, so both carry this
                // wait hint.
                var serviceStartTimeoutDuration = ApplicationConfigurationHelper.GetValueOrDefault("ServiceStartTimeoutWait", DefaultDxWaitHint);
                var serviceStatus = new ServiceStatus
                {
                    dwCurrentState = ServiceState.SERVICE_START_PENDING,
                    dwWaitHint = serviceStartTimeoutDuration //<- Need to do this to tell OS that we are starting.  This is used to extend the Timeout 0x0000041D
                };

                // A failure here is logged inside SetProcessPriority and does not stop startup.
                SetProcessPriority();

                if (!_isUserInteractive)
                {
                    SetServiceStatus(ServiceHandle, ref serviceStatus);
                }

                Log.Information("Server starting...");

                // Attached on every OnStart call. The handler only logs the exception.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                // Startables run in ascending Order before the web host starts, so the host starts
                // only after they have completed.
                if (_startablesEnabled)
                {
                    StartTheStartables();

                    _nancyServiceHost = NancyServiceHost.Start(IoC.Container);
                }

                var bitness = Environment.Is64BitProcess ? 64 : 32;

                Log.Information("Server started. Operating as a {Bitness}-bit process.", bitness);

                LogSystemDetails();

                // Interactive runs return here, because they have no control-manager handle to
                // report the running state to.
                if (_isUserInteractive)
                {
                    return;
                }
                
                serviceStatus.dwCurrentState = ServiceState.SERVICE_RUNNING;
                SetServiceStatus(ServiceHandle, ref serviceStatus);
            }
            catch (Exception ex)
            {
                // Logging at Fatal also writes to the Windows event log sink, which accepts only
                // Fatal events. The rethrow then fails the start.
                Log.Fatal(ex, "Unhandled exception during startup. Shutting down.");
                throw;
            }
        }

        /// <summary>
        /// Every error is caught and logged, so a bad configuration value or a denied priority
        /// change leaves the process at its current priority.
        /// </summary>
        private void SetProcessPriority()
        {
            try
            {
                var processPriorityInt = ApplicationConfigurationHelper.GetValueOrDefault("ServerProcessPriorityClass", DefaultServerProcessPriorityClass);

                var processPriorityClass = this.MapPriorityIntToProcessPriorityClass(processPriorityInt);

                Log.Information("Server Process priority set to {ProcessPriorityClass} ({ProcessPriorityInt}).",
                    processPriorityClass, processPriorityInt);

                using (var currentProcess = System.Diagnostics.Process.GetCurrentProcess())
                {
                    currentProcess.PriorityClass = processPriorityClass;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error setting Server Process priority");
            }
        }

        /// <summary>
        /// When getFromRepository is false, for example during import, export, command or test
        /// runs, the level is fixed at Information. Setting LogAdjuster changes the live logger's
        /// minimum level at once.
        /// </summary>
        private static void ApplyLoggingLevel(bool getFromRepository)
        {
            var logLevel = Serilog.Events.LogEventLevel.Information;
            if (getFromRepository)
            {
                using (var scope = IoC.Container.BeginLifetimeScope())
                {
                    var repo = scope.Resolve<IServerConfigurationRepository>();
                    logLevel = repo.GetConfiguration().LoggingLevel;
                }
            }

            CommonConstants.LogAdjuster.MinimumLevel = logLevel;
        }

        /// <summary>
        /// Objects that are not Exceptions are wrapped, so the log still gets an exception carrying
        /// their text. A null ExceptionObject is logged with a null exception.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = e.ExceptionObject as Exception;
            if (exception == null && e.ExceptionObject != null)
            {
                exception = new ExpertEstimationException("A non-CLI exception occurred: {0}.".FormatWith(e.ExceptionObject));
            }

            Log.Error(exception, "Unhandled Application Exception");
        }

        private static void LogSystemDetails()
        {
            Log.Information("[SERVICE] - The current logging level is set to {LogLevel}",
                CommonConstants.LogAdjuster.MinimumLevel);

            Log.Information(SystemInformationDiagnostics.GetSystemDiagnosticData(FolderPaths.BaseFolderDriveLabel, true));
        }

        protected override void OnStop()
        {
            Log.Information("Server stopping.");

            LogSystemDetails();

            // Stoppers run before the web host and the container are disposed, while their
            // dependencies still resolve. Test mode never builds the container.
            if (IoC.Container != null)
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                // Resolving an array yields all IStopWhenAppStops registrations, or an empty array
                // when there are none.
                var startables = scope.Resolve<IStopWhenAppStops[]>();
                foreach (var startup in startables)
                {
                    startup.Stop();
                }
            }

            // Null when startables were disabled, so no web host was started.
            _nancyServiceHost?.Dispose();

            IoC.Container?.Dispose();

            Log.Information("Server stopped.");
        }

        /// <summary>
        /// Archives the databases, then runs one start and stop cycle with startables disabled. The
        /// container is never built in this mode, and OnStop's null checks allow for that.
        /// </summary>
        private static int TestServer(Service service)
        {
            service._startablesEnabled = false;
            ImportExportService.ArchiveDatabases(FolderPaths.Archive);
            service.OnStart(new string[0]);
            service.OnStop();

            return ExitCodes.Success;
        }

        /// <summary>
        /// Persists Warning as the stored logging level through the unit of work. The live
        /// LogAdjuster level is not changed here, so the new value takes effect when
        /// ApplyLoggingLevel next reads the repository.
        /// </summary>
        private static void ResetLoggingToWarning()
        {
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var work = scope.Resolve<IUnitOfWork>();
                var repo = scope.Resolve<IServerConfigurationRepository>();
                var configuration = repo.GetConfiguration();
                configuration.SetLoggingLevel(Serilog.Events.LogEventLevel.Warning);
                work.Update(configuration);
                work.Commit();
            }
        }

        /// <summary>
        /// Startables run in ascending Order inside one lifetime scope that is disposed afterwards.
        /// LINQ OrderBy is stable, so items with equal Order keep their resolution order.
        /// </summary>
        private static void StartTheStartables()
        {
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                Log.Debug("Loading Startables");

                var items = scope.Resolve<System.Collections.Generic.IEnumerable<Domain.Interfaces.IStartWhenAppStarts>>();

                items.OrderBy(item => item.Order)
                    .ForEach(item =>
                    {
                        var name = item.GetType().Name;
                        Log.Debug("Starting {Startable}", name);
                        item.Start();
                    });
            }
        }
    }
}
