/*
 * Manages Windows services by running sc.exe for create, config, failure and delete, by using
 * ServiceController for status, start and stop, and by reading the service's ImagePath from the
 * registry. Certificate installation and one delete path instead run an InstallActions executable
 * that sits in the same folder as the service executable. CreateService chains three steps in
 * order: create, install the certificate, then set restart-on-failure recovery, and it stops at
 * the first step that fails. Start and stop run on a worker thread and report failure through a
 * result value rather than a thrown exception.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using Microsoft.Win32;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Enums;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Models;
using Serilog;

namespace Calretec.ProductSelector.Core.Engine;

public sealed class WindowsServiceManager : IWindowsServiceManager
{
    // The service control manager can take up to 30 seconds to respond before it times out.
    // This creates the illusion that an operation has failed when it's still in progress.
    private static readonly TimeSpan ServiceWaitTimeout = TimeSpan.FromSeconds(90);

    /// <summary>
    /// Registry value under the service's key that holds its executable command line; GetImagePath
    /// reads it.
    /// </summary>
    private const string ImagePath = "ImagePath";
    /// <summary>
    /// Instance logger; the process helpers below write their standard error through the static
    /// Serilog Log instead.
    /// </summary>
    private readonly ILogger _logger;

    public WindowsServiceManager(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Looks the service up by name, ignoring case. When the service is absent it returns false and
    /// leaves status at the preset Stopped, so callers must check the return value and must not
    /// read Stopped as proof that the service exists.
    /// </summary>
    public bool TryGetWindowsServiceStatus(string serviceName, out ServiceControllerStatus status)
    {
        status = ServiceControllerStatus.Stopped;

        var service = GetWindowsService(serviceName);
        if (service is null)
        {
            _logger.Warning(
                $"[{nameof(WindowsServiceManager)}][{nameof(TryGetWindowsServiceStatus)}] Service '{{ServiceName}}' not found.",
                serviceName);

            return false;
        }

        status = service.Status;

        return true;
    }

    /// <summary>
    /// Returns false in four cases: the service is missing, the ImagePath value is missing, the
    /// value is blank, or nothing but quotes is left after trimming. For example, a stored value of
    /// "C:\Program Files\App\svc.exe" in quotes comes back as C:\Program Files\App\svc.exe without
    /// them.
    /// </summary>
    public bool TryGetWindowsServicePath(string serviceName, out string path)
    {
        path = string.Empty;

        var service = GetWindowsService(serviceName);
        if (service is null)
        {
            _logger.Warning(
                $"[{nameof(WindowsServiceManager)}][{nameof(TryGetWindowsServicePath)}] Service '{{ServiceName}}' not found.",
                serviceName);

            return false;
        }

        path = GetImagePath(service);
        if (string.IsNullOrWhiteSpace(path))
        {
            return false;
        }

        // CreateService and TrySetWindowsServicePath register the path in double quotes (a path
        // with spaces must be quoted in ImagePath), so the quotes are trimmed off here
        path = path.Trim('"');
        return !string.IsNullOrWhiteSpace(path);
    }

    /// <summary>
    /// Checks that the service exists, then runs sc config to replace its binPath. Quotes are
    /// stripped from both inputs first, so the only quotes on the command line are the ones the
    /// format adds.
    /// </summary>
    public ProcessResult TrySetWindowsServicePath(string serviceName, string path)
    {
        const string methodName = nameof(TrySetWindowsServicePath);

        var service = GetWindowsService(serviceName);
        if (service is null)
        {
            _logger.Warning(
                $"[{nameof(WindowsServiceManager)}][{methodName}] Service '{{ServiceName}}' not found.",
                serviceName);

            return ProcessResult.Error(
                $"Service {serviceName} was not found. Manual intervention required. Please contact Calretec Support.");
        }

        // For service My Svc and path C:\Program Files\App\svc.exe, the arguments become config
        // "My Svc" binPath= "\"C:\Program Files\App\svc.exe\"". sc.exe therefore stores the path
        // wrapped in quotes, and the space after binPath= is part of its syntax.
        var processInfo = CreateScExeStartInfo($@"config ""{RemoveQuotes(serviceName)}"" binPath= ""\""{RemoveQuotes(path)}\""""");

        if (TryExecuteScExe(processInfo, out var exitCode, out var output))
        {
            return ProcessResult.Success;
        }

        _logger.Error(
            $"[{nameof(WindowsServiceManager)}][{methodName}] Failed to update service - {{ServiceName}}. Exit code: {{ExitCode}} Output: {{ErrorMessage}}",
            serviceName,
            exitCode,
            output);

        // The error carries sc.exe's standard output with its line breaks removed, as collected by
        // TryExecuteScExe.
        return ProcessResult.Error($@"Failed to Update service binPath - {serviceName}. {output}");
    }
    
    /// <summary>
    /// Runs the InstallActions helper's InstallCertificate action from the folder of servicePath.
    /// On failure the error carries the helper's standard output, a file-not-found message, or a
    /// Win32 start error.
    /// </summary>
    public ProcessResult TryInstallCertificate(string servicePath)
    {
        const string methodName = nameof(TryInstallCertificate);

        if (InstallCertificateViaInstallActions(servicePath, out var exitCode, out var output))
        {
            return ProcessResult.Success;
        }

        _logger.Error(
            $"[{nameof(WindowsServiceManager)}][{methodName}] Failed to install certificate. Exit code: {{ExitCode}} Output: {{ErrorMessage}}",
            exitCode,
            output);

        return ProcessResult.Error("Failed to install certificate. " + output);
    }

    /// <summary>
    /// First asks the InstallActions helper, found beside servicePath, to run its ServiceStop
    /// action. If the helper fails, including when it is absent, no sc delete is tried and its
    /// error is returned.
    /// </summary>
    public ProcessResult DeleteService(string serviceName, string? servicePath)
    {
        const string methodName = nameof(DeleteService);

        if (RemoveServiceViaInstallActions(servicePath!, out var exitCode, out var output))
        {
            // The helper can succeed without unregistering the service, so the service list is
            // queried again. A service that is still listed falls through to the sc delete
            // overload below.
            var service = GetWindowsService(serviceName);
            if (service == null)
            {
                return ProcessResult.Success;
            }

            _logger.Error("Failed to delete service via install actions, manually removing.");
            return DeleteService(serviceName);
        }
        
        _logger.Error(
            $"[{nameof(WindowsServiceManager)}][{methodName}] Failed to delete service - {{ServiceName}}. Exit code: {{ExitCode}} Output: {{ErrorMessage}}",
            serviceName,
            exitCode,
            output);

        return ProcessResult.Error($"Failed to delete service - {serviceName}. {output}");
    }

    /// <summary>
    /// Runs sc delete on the quote-free name. A nonzero sc.exe exit code becomes an error carrying
    /// sc's standard output.
    /// </summary>
    public ProcessResult DeleteService(string serviceName)
    {
        const string methodName = nameof(DeleteService);
        var processInfo = CreateScExeStartInfo($@"delete ""{RemoveQuotes(serviceName)}""");

        if (TryExecuteScExe(processInfo, out var exitCode, out var output))
        {
            return ProcessResult.Success;
        }

        _logger.Error(
            $"[{nameof(WindowsServiceManager)}][{methodName}] Failed to delete service - {{ServiceName}}. Exit code: {{ExitCode}} Output: {{ErrorMessage}}",
            serviceName,
            exitCode,
            output);

        return ProcessResult.Error($"Failed to delete service - {serviceName}. {output}");
    }

    /// <summary>
    /// If a later step fails after sc create has succeeded, the service stays registered. A
    /// certificate failure leaves it without recovery options, and a recovery failure leaves it
    /// with the certificate already installed.
    /// </summary>
    public ProcessResult CreateService(string serviceName, string servicePath)
    {
        const string methodName = nameof(CreateService);

        // start= auto makes the service start with Windows; sc.exe needs a space between
        // "start=" and the value.
        var processInfo = CreateScExeStartInfo($@"create ""{RemoveQuotes(serviceName)}"" binPath= ""\""{RemoveQuotes(servicePath)}\"""" start= auto");

        _logger.Information(
            "{LogMessagePrefix} Service Name: {ServiceName}, Service Path: {ServicePath}",
            $"[{nameof(WindowsServiceManager)}][{methodName}]",
            serviceName,
            servicePath);

        if (!TryExecuteScExe(processInfo, out var exitCode, out var output))
        {
            _logger.Error(
                "{LogMessagePrefix} Failed to create service - {ServiceName}, path - {ServicePath}. Exit code: {ExitCode} Error: {ErrorMessage}",
                $"[{nameof(WindowsServiceManager)}][{methodName}]",
                serviceName,
                servicePath,
                exitCode,
                output);

            return ProcessResult.Error($"Failed to create service - {serviceName}. {output}");
        }

        // The certificate step runs from the folder of servicePath, so the InstallActions helper
        // must already be in place beside the service executable before CreateService is called.
        var certificateResult = TryInstallCertificate(servicePath);
        if (!certificateResult.IsSuccess)
        {
            return certificateResult;
        }

        // reset= 30 clears the failure count after 30 seconds without a failure. actions=
        // restart/60000//0//0 restarts the service 60 seconds after the first failure, and the
        // empty action with zero delay does nothing after the second and third failures.
        processInfo = CreateScExeStartInfo($@"failure ""{RemoveQuotes(serviceName)}"" reset= 30 actions= restart/60000//0//0");

        if (TryExecuteScExe(processInfo, out exitCode, out output))
        {
            return ProcessResult.Success;
        }

        _logger.Error(
            "{LogMessagePrefix} Failed to set recovery options for service - {ServiceName}, path - {ServicePath}. Exit code: {ExitCode}",
            $"[{nameof(WindowsServiceManager)}][{methodName}]",
            serviceName,
            servicePath,
            exitCode);

        return ProcessResult.Error($"Failed to set recovery options for service - {serviceName}.");
    }
    
    /// <summary>
    /// The whole lookup and stop runs on a thread-pool thread, and the caller gets the
    /// TaskCompletionSource's task. RunContinuationsAsynchronously keeps the caller's continuation
    /// from running inline on that worker when SetResult is called.
    /// </summary>
    public Task<(ServiceStopResult Result, string ErrorMessage)> StopWindowsServiceAsync(
        string serviceName,
        IProgressReporter? progressReporter = null)
    {
        var tcs = new TaskCompletionSource<(ServiceStopResult Result, string ErrorMessage)>(
            TaskCreationOptions.RunContinuationsAsynchronously);
        
        Task.Run(() =>
        {
            // The using declaration disposes the controller when the lambda exits, including on
            // the early returns.
            using var service = GetWindowsService(serviceName);

            if (service is null)
            {
                var errorMessage = $"Service '{serviceName}' not found.";
                progressReporter.LogAndReport(
                    errorMessage,
                    $"[{nameof(WindowsServiceManager)}][StopWindowsService]",
                    LogEntryState.Information);

                tcs.SetResult((ServiceStopResult.NotFound, errorMessage));
                return;
            }

            try
            {
                // A service that is already stopped counts as success, with a note instead of an
                // empty message.
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    tcs.SetResult((ServiceStopResult.Success, "Service was already stopped."));
                    return;
                }

                // Stop only sends the request. WaitForStatus then blocks for up to
                // ServiceWaitTimeout (90 seconds) and throws the ServiceProcess TimeoutException
                // caught below if Stopped is not reached.
                if (service.CanStop)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, ServiceWaitTimeout);
                    tcs.SetResult((ServiceStopResult.Success, string.Empty));
                }
                else if (service.Status != ServiceControllerStatus.Stopped)
                {
                    // A running service that does not accept stop requests is reported as
                    // FailedToStop, not as an exception.
                    var errorMessage = $"Service '{serviceName}' in unexpected state - {service.Status}.";
                    progressReporter.LogAndReport(
                        errorMessage,
                        $"[{nameof(WindowsServiceManager)}][StopWindowsService]",
                        LogEntryState.Information);

                    tcs.SetResult((ServiceStopResult.FailedToStop, errorMessage));
                }
            }
            catch (System.ServiceProcess.TimeoutException exception)
            {
                var errorMessage = $"Stopping service '{serviceName}' timed out.";
                progressReporter.LogErrorAndReport(
                    exception,
                    errorMessage,
                    $"[{nameof(WindowsServiceManager)}][StopWindowsService]");

                tcs.SetResult((ServiceStopResult.Timeout, errorMessage + Environment.NewLine + exception.Message));
            }
            catch (Exception exception)
            {
                // GetBaseException unwraps nested exceptions, so the innermost cause is both
                // logged and appended to the returned message.
                var errorMessage = $"Stopping service '{serviceName}' failed.";
                progressReporter.LogErrorAndReport(
                    exception.GetBaseException(),
                    errorMessage,
                    $"[{nameof(WindowsServiceManager)}][StopWindowsService]");

                tcs.SetResult((ServiceStopResult.FailedToStop,
                    errorMessage + Environment.NewLine + exception.GetBaseException().Message));
            }
        });

        return tcs.Task;
    }

    /// <summary>
    /// Unlike stop, the lookup happens on the caller's thread, so a missing service returns an
    /// already-completed NotFound task. Only the start and the wait move to the worker.
    /// </summary>
    public Task<(ServiceStartResult Result, string ErrorMessage)> StartWindowsServiceAsync(
        string serviceName,
        IProgressReporter? progressReporter = null)
    {
        var service = GetWindowsService(serviceName);
        if (service is null)
        {
            var errorMessage = $"Service '{serviceName}' not found.";
            progressReporter.LogAndReport(
                errorMessage,
                $"[{nameof(WindowsServiceManager)}][StartWindowsService]",
                LogEntryState.Information);

            return Task.FromResult((ServiceStartResult.NotFound, errorMessage));
        }

        var tcs = new TaskCompletionSource<(ServiceStartResult Result, string ErrorMessage)>(
            TaskCreationOptions.RunContinuationsAsynchronously);

        Task.Run(() =>
        {
            // Hands disposal of the looked-up controller to the worker, so it is released after
            // the start attempt finishes rather than when this method returns.
            using var _ = service;

            try
            {
                // Only a Stopped service is started, after which the call waits up to 90 seconds
                // for Running.
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    progressReporter.LogAndReport(
                        $"Starting {serviceName} service.",
                        $"[{nameof(WindowsServiceManager)}][StartWindowsService]",
                        LogEntryState.Information);

                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, ServiceWaitTimeout);
                    tcs.SetResult((ServiceStartResult.Success, string.Empty));
                }
                else if (service.Status == ServiceControllerStatus.StartPending)
                {
                    progressReporter.LogAndReport(
                        $"Start pending, service '{serviceName}' should start shortly.",
                        $"[{nameof(WindowsServiceManager)}][StartWindowsService]",
                        LogEntryState.Information);

                    tcs.SetResult((ServiceStartResult.Success, string.Empty));
                }
                else
                {
                    var errorMessage = $"Service '{serviceName}' in unexpected state - {service.Status}.";
                    progressReporter.LogAndReport(
                        errorMessage,
                        $"[{nameof(WindowsServiceManager)}][StartWindowsService]",
                        LogEntryState.Information);

                    tcs.SetResult((ServiceStartResult.FailedToStart, errorMessage));
                }
            }
            catch (System.ServiceProcess.TimeoutException exception)
            {
                var errorMessage = $"Starting service '{serviceName}' timed out.";
                progressReporter.LogErrorAndReport(
                    exception,
                    errorMessage,
                    $"[{nameof(WindowsServiceManager)}][StartWindowsService]");

                tcs.SetResult((ServiceStartResult.Timeout, errorMessage + Environment.NewLine + exception.Message));
            }
            catch (Exception exception)
            {
                var errorMessage = $"Starting service '{serviceName}' failed.";
                progressReporter.LogErrorAndReport(
                    exception,
                    errorMessage,
                    $"[{nameof(WindowsServiceManager)}][StartWindowsService]");

                tcs.SetResult((ServiceStartResult.FailedToStart,
                    errorMessage + Environment.NewLine + exception.Message));
            }
        });

        return tcs.Task;
    }

    /// <summary>
    /// Scans every installed service and matches ServiceName case-insensitively; display names are
    /// not compared. Returns null when nothing matches.
    /// </summary>
    private static ServiceController? GetWindowsService(string serviceName)
    {
        try
        {
            return ServiceController.GetServices().FirstOrDefault(svc =>
                string.Equals(svc.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase));
        }
        catch (NotImplementedException)
        {
            // A host without a service control manager (Mono on Linux) has no services.
            return null;
        }
    }

    /// <summary>
    /// Deletes every double quote, not only outer ones: a"b becomes ab. This stops input from
    /// closing the quotes that the sc.exe argument formats add. A null input stays null.
    /// </summary>
    private static string? RemoveQuotes(string? value) => value?.Replace("\"", string.Empty);

    private static ProcessStartInfo CreateScExeStartInfo(string arguments) => CreateProcessStartInfo("sc.exe", arguments);

    /// <summary>
    /// Output and error are redirected so that failure text can be read back. Redirection requires
    /// UseShellExecute to be off, and CreateNoWindow hides the console.
    /// </summary>
    private static ProcessStartInfo CreateProcessStartInfo(string fileName, string arguments) => new(fileName, arguments)
    {
        RedirectStandardOutput = true,
        RedirectStandardError = true,
        UseShellExecute = false,
        CreateNoWindow = true
    };

    /// <summary>
    /// Starts the process, waits for it to exit, and treats exit code 0 as success, leaving both
    /// outputs at 0 and empty. On a nonzero exit, errorMessage gets standard output with line
    /// breaks removed, while standard error is only logged.
    /// </summary>
    private static bool TryExecuteScExe(
        ProcessStartInfo processInfo,
        out int exitCode,
        out string errorMessage)
    {
        errorMessage = string.Empty;
        exitCode = 0;
        using var process = Process.Start(processInfo);

        if (process is null)
        {
            // Process.Start returns null when no new process was started; that case reaches the
            // caller as an exception rather than as a false result.
            throw new InvalidOperationException("Process was null");
        }

        process.WaitForExit();

        if (process.ExitCode == 0)
        {
            return true;
        }

        errorMessage = process.StandardOutput.ReadToEnd().Replace(Environment.NewLine, string.Empty);
        var error = process.StandardError.ReadToEnd();
        Log.Information($"[{nameof(WindowsServiceManager)}][{nameof(TryExecuteScExe)}]" +
                        $" - Output from standard error {{{nameof(error)}}}", error);
        exitCode = process.ExitCode;
        
        return false;
    }
    
    /// <summary>
    /// Reads ImagePath from HKLM\SYSTEM\CurrentControlSet\Services\&lt;ServiceName&gt; and expands
    /// environment variables, so %SystemRoot%\system32\svc.exe becomes the real Windows folder
    /// path. Returns empty when the key or value is missing, or when any exception is thrown, which
    /// is logged.
    /// </summary>
    private string GetImagePath(ServiceController service)
    {
        try
        {
            var registryPath = GetRegistryPath(service);
            using var key = Registry.LocalMachine;
            using var subKey = key.OpenSubKey(registryPath);
            var value = subKey?.GetValue(ImagePath)?.ToString();

            return value is null
                ? string.Empty
                : Environment.ExpandEnvironmentVariables(value);
        }
        catch (Exception exception)
        {
            _logger.Error(
                exception,
                $"[{nameof(WindowsServiceManager)}][{nameof(GetImagePath)}] Unable to get path from Registry.");

            return string.Empty;
        }
    }

    private static string GetRegistryPath(ServiceController service)
        => $@"SYSTEM\CurrentControlSet\Services\{service.ServiceName}";

    /// <summary>
    /// With serverExePath C:\Apps\Est\server.exe, the args become "InstallCertificate"
    /// "C:\Apps\Est" and the helper run is
    /// C:\Apps\Est\Calretec.ExpertEstimation.InstallActions.exe.
    /// </summary>
    private bool InstallCertificateViaInstallActions(string serverExePath, out int exitCode, out string errorMessage)
    {
        var installationPath = Path.GetDirectoryName(serverExePath);
        _logger.Information(
            $"[{nameof(WindowsServiceManager)}][{nameof(InstallCertificateViaInstallActions)}] Install Actions InstallCertificate.");
        var args = "\"InstallCertificate\" \"" + installationPath + "\"";

        return RunInstallActionsProcess(installationPath!, args, out exitCode, out errorMessage);
    }

    /// <summary>
    /// Same pattern with the ServiceStop action. DeleteService treats its success as removal and
    /// then checks again.
    /// </summary>
    private bool RemoveServiceViaInstallActions(string serverExePath, out int exitCode, out string errorMessage)
    {
        var installationPath = Path.GetDirectoryName(serverExePath);
        _logger.Information(
            $"[{nameof(WindowsServiceManager)}][{nameof(RemoveServiceViaInstallActions)}] Install Actions ServiceStop.");
        var args = "\"ServiceStop\" \"" + installationPath + "\"";

        return RunInstallActionsProcess(installationPath!, args, out exitCode, out errorMessage);
    }

    private bool InstallServiceViaInstallActions(string serverExePath, out int exitCode, out string errorMessage)
    {
        var installationPath = Path.GetDirectoryName(serverExePath);
        _logger.Information(
            $"[{nameof(WindowsServiceManager)}][{nameof(InstallServiceViaInstallActions)}] Install Actions ServiceStart.");
        var args = "\"ServiceStart\" \"" + installationPath + "\"";

        return RunInstallActionsProcess(installationPath!, args, out exitCode, out errorMessage);
    }

    /// <summary>
    /// When the helper file is absent, returns false with exit code 1 and a file-not-found message,
    /// without starting anything. Otherwise exit code 0 is success, and a nonzero exit yields
    /// standard output with its line breaks removed. A Win32Exception from starting the process
    /// yields its message and native error code; any other exception propagates to the caller.
    /// </summary>
    private bool RunInstallActionsProcess(
        string installationPath,
        string args,
        out int exitCode,
        out string errorMessage)
    {
        exitCode = 0;
        errorMessage = string.Empty;

        var installActionsFilePath = Path.Combine(installationPath, "Calretec.ExpertEstimation.InstallActions.exe");
        if (!File.Exists(installActionsFilePath))
        {
            exitCode = 1;
            errorMessage = $"File not found {installActionsFilePath}";
            return false;
        }

        var processInfo = CreateProcessStartInfo(installActionsFilePath, args);
        using var process = new Process();
        process.StartInfo = processInfo;
        try
        {
            process.Start();
            process.WaitForExit();
            if (process.ExitCode == 0)
            {
                return true;
            }

            var output = process.StandardOutput.ReadToEnd();
            errorMessage = output.Replace(Environment.NewLine, string.Empty);
            exitCode = process.ExitCode;
            var error = process.StandardError.ReadToEnd();
            Log.Information($"[{nameof(WindowsServiceManager)}][{nameof(RunInstallActionsProcess)}]" +
                            $" - Output from standard error {{{nameof(error)}}}", error);
        }
        catch (Win32Exception exception)
        {
            errorMessage = exception.Message;
            exitCode = exception.NativeErrorCode;
            
            _logger.Error(exception, $"[{nameof(WindowsServiceManager)}][{nameof(RunInstallActionsProcess)}] Win32 Exception");
        }
        return false;
    }
}
