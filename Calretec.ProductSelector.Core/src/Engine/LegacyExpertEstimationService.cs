/*
 * Runs the legacy server executable as a child process for export and import, passing a switch
 * pair and treating exit code 0 as success. The work is synchronous: each call blocks until the
 * process exits and then wraps the outcome in an already completed task. Standard output and error
 * are streamed line by line to the progress reporter, and the last non-blank error line becomes
 * the failure message. The pre-import step has nothing to run and always succeeds.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

using Serilog;

using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Extensions;

namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class LegacyExpertEstimationService : IExpertEstimationService
    {
        private readonly ILogger _logger;

        public LegacyExpertEstimationService(ILogger logger)
        {
            _logger = logger;
        }

        public Engine.ServerType ServerType => Engine.ServerType.Legacy;

        public Task<ProcessResult> ExportAsync(IProgressReporter progressReporter, string serverExePath, string logMessagePrefix, CancellationToken cancellationToken)
        {
            progressReporter.LogAndReport("Starting Legacy Server for export.", logMessagePrefix);

            // Blocks the calling thread until the server exits; on failure errorMessage holds the
            // last stderr line, or is empty when none was written or starting the process threw.
            if (TryExecuteServerProcess(progressReporter, serverExePath, "/export /interactive", out var errorMessage))
            {
                progressReporter.LogAndReport("Legacy Server export successful.", logMessagePrefix);
                return Task.FromResult(ProcessResult.Success);
            }
            
            progressReporter.LogAndReport("Legacy Server export failed.", logMessagePrefix);
            return Task.FromResult(ProcessResult.Error(errorMessage));
        }

        public Task<ProcessResult> PreImportAsync(IProgressReporter progressReporter, string serverExePath, string logMessagePrefix, CancellationToken cancellationToken)
        {
            // The legacy path has no pre-import step, so this succeeds without launching the
            // server.
            return Task.FromResult(ProcessResult.Success);
        }

        public Task<ProcessResult> ImportAsync(IProgressReporter progressReporter, string serverExePath, string logMessagePrefix, CancellationToken cancellationToken)
        {
            progressReporter.LogAndReport("Starting Legacy Server for import.", logMessagePrefix);

            if (TryExecuteServerProcess(progressReporter, serverExePath, "/import /interactive", out var errorMessage))
            {
                progressReporter.LogAndReport("Legacy Server import successful.", logMessagePrefix);
                return Task.FromResult(ProcessResult.Success);
            }
            
            progressReporter.LogAndReport("Legacy Server import failed.", logMessagePrefix);
            return Task.FromResult(ProcessResult.Error(errorMessage));
        }

        private bool TryExecuteServerProcess(IProgressReporter progressReporter, string serverExePath, string args, out string errorMessage)
        {
            // Both start empty so every return path leaves errorMessage assigned; a caught
            // exception leaves it empty.
            errorMessage = string.Empty;
            // Written by the stderr handler and copied into errorMessage only on a non-zero exit.
            var internalError = string.Empty;

            try
            {
                using (var process = new Process())
                {
                    process.StartInfo.FileName = serverExePath;
                    process.StartInfo.Arguments = args;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.Verb = "runas";
                    // Manage exiting of processes and data in output streams
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    // UseShellExecute must be false for standard output and error to be
                    // redirected; Start throws otherwise.
                    process.StartInfo.UseShellExecute = false;

                    // Collect all output from the process asynchronously
                    process.OutputDataReceived += (_, processArgs) =>
                    {
                        // Data is null when the stream closes and blank lines carry nothing, so
                        // both are dropped.
                        if (string.IsNullOrWhiteSpace(processArgs.Data))
                        {
                            return;
                        }
                        progressReporter.LogAndReport(processArgs.Data, "[InstallEngine][ExecuteServerProcess]");
                    };
                    process.ErrorDataReceived += (_, errorData) =>
                    {
                        if (string.IsNullOrWhiteSpace(errorData.Data))
                        {
                            return;
                        }
                        progressReporter.LogErrorAndReport(errorData.Data, "[InstallEngine][ExecuteServerProcess]");
                        // Overwritten on every error line, so for stderr lines "A" then "B" the
                        // reported failure message is "B".
                        internalError = errorData.Data;
                    };

                    // Start the process execution and wait for its completion 
                    process.Start();
                    _logger.Information("[InstallEngine][ExecuteServerProcess] - Server process started.");
                    // Asynchronous reads can only begin after Start, and must begin before waiting
                    // so a full pipe buffer cannot stall the child.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    if (process.WaitForExit(Timeout.Infinite))
                    {
                        // WaitForExit() with no timeout doesn't guarantee that output data has been received
                        // So check whether WaitForExit has returned due to exit, then extra wait so that output data streams are all received
                        // https://msdn.microsoft.com/en-us/library/ty0d8k56%28v=vs.110%29.aspx#Anchor_8
                        process.WaitForExit();
                    }

                    int exitCode = process.ExitCode;
                    _logger.Information($"{"[InstallEngine][ExecuteServerProcess]"} - Server process exited with code - {exitCode}.");

                    // Exit code 0 returns at once without copying the captured error text.
                    if (exitCode == 0)
                    {
                        return true;
                    }

                    // Reported even when empty, for example when the process failed without
                    // writing to stderr.
                    errorMessage = internalError;
                    progressReporter.LogAndReport(errorMessage, "[InstallEngine][ExecuteServerProcess]");

                    // Exit code 2 gets a specific message about redirected input; every other
                    // non-zero code gets the generic support message.
                    if (exitCode == 2)
                    {
                        var message = $"Interactive mode with a redirected input is not supported.\r\nProduct Selector may have been run with redirected input. Contact Product Support for assistance. Exit Code {exitCode}";
                        progressReporter.LogAndReport(message, "[InstallEngine][ExecuteServerProcess]");
                        return false;
                    }
                    
                    progressReporter.LogAndReport($"Contact Product Support for assistance. Exit Code {exitCode}", "[InstallEngine][ExecuteServerProcess]");
                    return false;
                }
            }
            catch (Exception e)
            {
                // Failures to start, such as a missing executable, end here and return false with
                // errorMessage still empty.
                _logger.Error(e, "[InstallEngine][ExecuteServerProcess] Error");
                return false;
            }
        }
    }
}
