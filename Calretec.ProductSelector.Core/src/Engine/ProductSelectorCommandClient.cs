/*
 * Drives one command on the IPC server: it launches the server executable with /command, connects
 * to the server's named pipe on the local machine and attaches a JSON-RPC connection that uses
 * this object as the target for server callbacks. The server reports progress through
 * ServerProgressAsync, whose completed flag ends the wait, and results through
 * ServerCommandSummaryAsync, which sets the counts. After completion the client asks the server to
 * shut down and returns the command's boolean result. IpcExpertEstimationService creates a new
 * instance for every command.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

using StreamJsonRpc;

using Serilog;

using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class ProductSelectorCommandClient
    {
        /// <summary>
        /// Set by the server's progress callback and reset before each command is invoked; the
        /// polling loop reads it.
        /// </summary>
        private bool _commandCompleted;
        private readonly IProgressReporter _progressReporter;
        private readonly string _serverExePath;
        private readonly ILogger _logger;
        private readonly CancellationToken _cancellationToken;
        private int _totalCount;
        /// <summary>
        /// Stays zero unless the server sends a summary.
        /// </summary>
        private int _failedCount;
        private const string PipeName = "Calretec.Server.CommandServerPipe";
        private const string ExportMethod = "ExportAsync";
        private const string PreImportCheckMethod = "PreImportCheckAsync";
        private const string ImportMethod = "ImportAsync";
        private const string ShutdownServerMethod = "ShutdownServer";
        
        public ProductSelectorCommandClient(IProgressReporter progressReporter, string serverExePath, ILogger logger, CancellationToken cancellationToken)
        {
            _progressReporter = progressReporter;
            _serverExePath = serverExePath;
            _logger = logger;
            _cancellationToken = cancellationToken;
        }

        public int TotalCount => _totalCount;

        public int FailedCount => _failedCount;

        /// <summary>
        /// Public so JSON-RPC can invoke it on this target object; the server marks the end of a
        /// command by passing completed as true.
        /// </summary>
        public Task ServerProgressAsync(string progress, bool completed)
        {
            _commandCompleted = completed;
            _progressReporter.LogAndReport(progress, "[ProductSelectorCommandClient][ServerProgressAsync]");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Overwrites the counts instead of adding to them, so the last summary the server sends
        /// wins.
        /// </summary>
        public Task ServerCommandSummaryAsync(string message, int totalCount, int failedCount)
        {
            _totalCount = totalCount;
            _failedCount = failedCount;
            _progressReporter.LogAndReport(message, "[ProductSelectorCommandClient][ServerCommandSummaryAsync]");
            return Task.CompletedTask;
        }

        public async Task<bool> ExportAsync()
        {
            // Launching confirms only that the process started; the pipe connection waits for the
            // server to be ready.
            var serverStarted = LaunchServerProcess();
            if (!serverStarted)
            {
                return false;
            }

            return await CallServerCommandAsync(ExportMethod);
        }

        public async Task<bool> PreImportCheckAsync()
        {
            var serverStarted = LaunchServerProcess();
            if (!serverStarted)
            {
                return false;
            }

            return await CallServerCommandAsync(PreImportCheckMethod);
        }

        public async Task<bool> ImportAsync()
        {
            var serverStarted = LaunchServerProcess();
            if (!serverStarted)
            {
                return false;
            }

            return await CallServerCommandAsync(ImportMethod);
        }

        private async Task<bool> CallServerCommandAsync(string commandMethodName, bool shutDownOnCompletion = true)
        {
            using (var stream = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous))
            {
                // Waits with no timeout until the server creates the pipe or the token is
                // cancelled; cancellation throws instead of returning false.
                await stream.ConnectAsync(_cancellationToken);

                // Attach starts listening at once, so server callbacks can arrive while the
                // command call is still awaited.
                using (var jsonRpc = JsonRpc.Attach(stream, this))
                {
                    _commandCompleted = false;
                    // The command's return value is kept, but the end of the work is taken from
                    // the completion flag the loop waits for.
                    var result = await jsonRpc.InvokeWithCancellationAsync<bool>(commandMethodName, cancellationToken: _cancellationToken);

                    // Checks the completion flag every 2 seconds without blocking the thread.
                    // The wait ends when the server reports completion, the connection closes,
                    // or the token is cancelled.
                    while (true)
                    {
                        if (_commandCompleted)
                        {
                            break;
                        }

                        // A connection that closes before completion counts as failure, and the
                        // server is then not asked to shut down.
                        if (jsonRpc.Completion.IsCompleted)
                        {
                            return false;
                        }

                        // Cancellation makes Task.Delay throw, so the loop is left through an
                        // exception.
                        await Task.Delay(2000, _cancellationToken);
                    }

                    if (shutDownOnCompletion)
                    {
                        // The shutdown request is sent only after the server reported completion;
                        // every command started here uses the default of true.
                        await jsonRpc.InvokeAsync(ShutdownServerMethod);
                    }

                    return result;
                }
            }
        }

        private bool LaunchServerProcess()
        {
            try
            {
                // Disposing the Process object releases only the handle; the launched server keeps
                // running.
                using (var process = new Process())
                {
                    process.StartInfo.FileName = _serverExePath;
                    process.StartInfo.Arguments = "/command";
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.Verb = "runas";
                    // Manage exiting of processes and data in output streams
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.UseShellExecute = false;

                    // Collect all output from the process asynchronously
                    process.OutputDataReceived += (_, processArgs) =>
                    {
                        if (string.IsNullOrWhiteSpace(processArgs.Data))
                        {
                            return;
                        }
                        _progressReporter.LogAndReport(processArgs.Data, "[ProductSelectorCommandClient][StartServer]");
                    };
                    process.Start();
                }
            }
            catch (Exception ex)
            {
                // A failure to start is reported and turned into false, which the public command
                // methods return without connecting.
                _progressReporter.LogErrorAndReport(ex, $"Error starting the server process - {_serverExePath}", "[ProductSelectorCommandClient][StartServer]");
                return false;
            }

            return true;
        }
    }
}
