/*
 * Installs and removes the Expert Estimation server as a Windows service, working around the
 * installed server executable. Install records the installation path in a machine-wide environment
 * variable and refuses to run while the service is running. It then runs the server in import
 * mode, and registers and starts the service through a separate install-actions executable.
 * Uninstall reverses this: it stops the service and runs the server in export mode, restarting the
 * service if export fails. It then removes the service and deletes the variable. Child processes
 * signal success with exit code 0, and the helpers here return -1 when a process cannot be run, so
 * any nonzero value counts as failure.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Extensions;

namespace Calretec.ProductSelector.UI.Engine
{
    public class InstallActionProcessor : IInstallActionProcessor
    {
        /// <summary>
        /// Matched case-insensitively against installed service names when looking up the service.
        /// </summary>
        const string ServiceName = "Expert Estimation Server";
        private const string EeServerEnvironmentVariable = "EEServer";

        /// <summary>
        /// Upper bound for each wait on a service status change; once it passes, the start or stop
        /// counts as failed.
        /// </summary>
        private static readonly System.TimeSpan ServiceWaitTimeout = System.TimeSpan.FromSeconds(30);
        private readonly ILog _logger;

        public InstallActionProcessor(ILog logger)
        {
            _logger = logger;
        }

        public void ExecuteInstall(InstallActionContext context)
        {
            // Writing at machine level needs administrative rights and lasts beyond this process;
            // the variable is removed again at the end of ExecuteUninstall.
            System.Environment.SetEnvironmentVariable(EeServerEnvironmentVariable, context.InstallationPath, System.EnvironmentVariableTarget.Machine);

            var serverExe = GetServerExePath(context);

            // Without the server executable there is nothing to import or register, so install
            // stops here.
            if (!File.Exists(serverExe))
            {
                _logger.Info($"[InstallActionProcessor][ExecuteInstall] Service not found {context.InstallationPath}");
                throw new InstallationException($"Service not found {context.InstallationPath}");
            }

            // Only the Running status blocks install; a missing or stopped service lets it
            // continue.
            if (WindowsServiceAlreadyRunning(ServiceName))
            {
                throw new InstallationException($"Service already running - Expert Estimation Server");
            }

            _logger.Info("[InstallActionProcessor][ExecuteInstall] Starting Server - Project Import.");

            // Blocks until the server exits; its output lines are streamed to the context's
            // reporter while it runs.
            var exceptionCode = ExecuteServerProcess(context, serverExe, "/import /interactive");
            if (exceptionCode != 0)
            {
                throw new InstallationException($"Import failed with exit code - {exceptionCode}");
            }

            // The service is registered and started only after a successful import.
            InstallAndStartService(context);
        }

        public void ExecuteUninstall(InstallActionContext context)
        {
            var serverExe = GetServerExePath(context);

            // A missing executable is treated as nothing to uninstall, so this returns without
            // error and leaves the environment variable in place.
            if (!File.Exists(serverExe))
            {
                _logger.Info($"[InstallActionProcessor][ExecuteUninstall] Service not found will continue {context.InstallationPath}");
                return;
            }

            // The service must be stopped before export; a service that is not installed counts as
            // stopped.
            if (!StopWindowsService(ServiceName, out var message))
            {
                throw new InstallationException($"Service running and unable to be stopped - Expert Estimation Server. {message}");
            }

            _logger.Info("[InstallActionProcessor][ExecuteUninstall] Starting Server - Project Export.");

            var exportResult = ExecuteServerProcess(context, serverExe, "/export /interactive");
            if (exportResult != 0)
            {
                // On export failure the service is started again so the existing installation
                // keeps running, and the message says whether that restart worked.
                if (!StartWindowsService(ServiceName))
                {
                    throw new InstallationException($"Export failed with exit code - {exportResult}. Service failed to restart");
                }
                throw new InstallationException($"Export failed with exit code - {exportResult}. Service Has been restarted");
            }

            if (!RemoveService(context))
            {
                throw new InstallationException($"Failed to remove service (InstallActions ServiceStop) - {exportResult}");
            }

            // A null value deletes the machine-level variable; this runs only after export and
            // service removal have both succeeded.
            System.Environment.SetEnvironmentVariable(EeServerEnvironmentVariable, null, System.EnvironmentVariableTarget.Machine);
        }

        private static string GetServerExePath(InstallActionContext context)
        {
            return Path.Combine(context.InstallationPath, "Calretec.ExpertEstimation.Server.exe");
        }

        private void InstallAndStartService(InstallActionContext context)
        {
            _logger.Info("[InstallActionProcessor][InstallAndStartService] Install Actions ServiceStart.");

            // Both the action name and the path are quoted so a path containing spaces arrives as
            // one argument.
            var args = $"\"ServiceStart\" \"{context.InstallationPath}\"";
            var exitCode = RunInstallActionsProcess(context, args);
            if (exitCode != 0)
            {
                throw new InstallationException($"Failed to install service (InstallActions ServiceStart) - {exitCode}");
            }
        }

        private bool RemoveService(InstallActionContext context)
        {
            _logger.Info("[InstallActionProcessor][RemoveService] Install Actions ServiceStop.");

            var args = $"\"ServiceStop\" \"{context.InstallationPath}\"";
            // Any nonzero exit, including the -1 returned when the process cannot start, counts as
            // failure.
            return RunInstallActionsProcess(context, args) == 0;
        }

        private int RunInstallActionsProcess(InstallActionContext context, string args)
        {
            // The install-actions executable is expected beside the server executable in the
            // installation path.
            var psi = new ProcessStartInfo(
                Path.Combine(context.InstallationPath, "Calretec.ExpertEstimation.InstallActions.exe"),
                args)
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            using (var process = new Process())
            {
                process.StartInfo = psi;
                try
                {
                    process.Start();
                    // Waits with no timeout, so a child that never exits blocks this call
                    // indefinitely.
                    process.WaitForExit();

                    return process.ExitCode;
                }
                catch (Win32Exception ex)
                {
                    // A Win32Exception here means the process could not be started, for example
                    // when the executable is missing; it is logged and turned into -1 below, while
                    // other exceptions propagate to the caller.
                    _logger.Error("StopService failed  " + ex.Format());
                }
            }

            return -1;
        }

        /// <summary>
        /// Builds but does not start the process; ExecuteServerProcess adds output redirection
        /// before starting it.
        /// </summary>
        private static Process CreateServerProcess(string serverExe, string args)
        {
            var serverProcess = new Process
            {
                StartInfo =
                {
                    FileName = serverExe,
                    Arguments = args,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    Verb = "runas",
                }
            };
            return serverProcess;
        }

        private bool WindowsServiceAlreadyRunning(string serviceName)
        {
            // GetServices enumerates every installed service, and the name match ignores case.
            using (var sc = ServiceController.GetServices().FirstOrDefault(svc =>
                string.Equals(svc.ServiceName, serviceName, System.StringComparison.OrdinalIgnoreCase)))
            {
                if (sc == null)
                {
                    _logger.Info("[InstallActionProcessor][WindowsServiceAlreadyRunning] - Service Not found " + serviceName);
                    return false;
                }

                // Only Running counts; a service in a pending state such as StartPending is
                // reported as not running.
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    _logger.Info("[InstallActionProcessor][ExecuteInstall] - Service Already Running, unable to continue");

                    return true;
                }
            }

            return false;
        }

        private bool StartWindowsService(string serviceName)
        {
            using (var sc = ServiceController.GetServices().FirstOrDefault(svc =>
                string.Equals(svc.ServiceName, serviceName, System.StringComparison.OrdinalIgnoreCase)))
            {
                // A service that is not installed has nothing to restart, so this counts as
                // success.
                if (sc == null)
                {
                    _logger.Info("[InstallActionProcessor][StopWindowsService] - Service Not found " + serviceName);
                    return true;
                }

                try
                {
                    // Only a Stopped service is started; any other status, such as StopPending, is
                    // left as it is and the method returns true.
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running, ServiceWaitTimeout);
                    }
                }
                catch (System.TimeoutException ex)
                {
                    _logger.Error("[InstallActionProcessor][StopService] failed timeoutException " + ex.Format());
                    return false;
                }
                catch (System.Exception ex)
                {
                    _logger.Error("[InstallActionProcessor][StopService] failed " + ex.Format());
                    return false;
                }
            }

            return true;
        }

        private bool StopWindowsService(string serviceName, out string errorMessage)
        {
            // Stays empty on every path that returns true.
            errorMessage = string.Empty;
            using (var sc = ServiceController.GetServices().FirstOrDefault(svc =>
                string.Equals(svc.ServiceName, serviceName, System.StringComparison.OrdinalIgnoreCase)))
            {
                if (sc == null)
                {
                    _logger.Info($"[InstallActionProcessor][StopWindowsService] - Service Not found {serviceName}");
                    return true;
                }

                try
                {
                    _logger.Info($"[InstallActionProcessor][StopWindowsService] - Service {serviceName} : {sc.Status}");

                    // Stop is requested only when the service accepts it, but the wait below runs
                    // in every case: an already stopped service passes at once, while one that is
                    // running and cannot stop waits out the timeout and fails.
                    if (sc.CanStop)
                    {
                        _logger.Info("[InstallActionProcessor][StopWindowsService] - Service " + serviceName + " : Attempting to stop");
                        sc.Stop();
                    }

                    sc.WaitForStatus(ServiceControllerStatus.Stopped, ServiceWaitTimeout);
                }
                catch (System.TimeoutException ex)
                {
                    _logger.Error("[InstallActionProcessor][StopService] failed timeoutException " + ex.Format());
                    errorMessage = $"Attempting to stop the service timed out. Status: {sc.Status}. \r\n\r\nPlease contact Calretec Support for assistance.";
                    return false;
                }
                catch (System.Exception ex)
                {
                    // The inner exception's text is compared exactly to pick a support-facing
                    // message; any other failure passes on the innermost exception's message.
                    errorMessage = ex.InnerException?.Message == "The service cannot accept control messages at this time"
                        ? "The service cannot accept control messages at this time. \r\n\r\nPlease contact Calretec Support for assistance."
                        : ex.GetBaseException().Message;
                    _logger.Error("[InstallActionProcessor][StopService] failed " + ex.Format());
                    return false;
                }
            }

            return true;
        }

        private int ExecuteServerProcess(InstallActionContext context, string serverExe, string args)
        {
            try
            {
                using (var serverProcess = CreateServerProcess(serverExe, args))
                {
                    try
                    {
                        // Redirecting output requires UseShellExecute to be false, so both are set
                        // before Start.
                        serverProcess.StartInfo.RedirectStandardOutput = true;
                        serverProcess.StartInfo.UseShellExecute = false;

                        // Blank lines are dropped, and output is discarded when the context has no
                        // reporter.
                        serverProcess.OutputDataReceived +=
                            delegate (object sender, DataReceivedEventArgs processArgs)
                            {
                                if (string.IsNullOrWhiteSpace(processArgs.Data)) { return; }

                                context.Reporter?.ReportWithoutProgress(processArgs.Data);
                            };

                        serverProcess.Start();
                        _logger.Info("Server process started.");
                        // Asynchronous reading can begin only after Start; lines then arrive on
                        // another thread through the handler above.
                        serverProcess.BeginOutputReadLine();

                        // The parameterless WaitForExit also waits for redirected output to be
                        // read to its end, so every line has reached the reporter before the exit
                        // code is read.
                        serverProcess.WaitForExit();
                        _logger.Info($"Server process exited with code - {serverProcess.ExitCode}.");

                        if (serverProcess.ExitCode != 0)
                        {
                            _logger.Error($"An error occured during install. {serverProcess.ExitCode}");
                        }

                        return serverProcess.ExitCode;
                    }
                    catch (Win32Exception win32Ex)
                    {
	                    // Handled exceptions fall through to the -1 return below, which callers
	                    // treat like any failing exit code.
	                    _logger.Error(win32Ex.Format());
                    }
                    catch (System.Exception ex)
                    {
                        _logger.Error("An unhandled exception was raised. " + ex.Format());
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The outer handler covers failures outside the inner try, such as creating or
                // disposing the process.
                _logger.Error("An unhandled exception was raised. " + ex.Format());
            }

            return -1;
        }
    }
}
