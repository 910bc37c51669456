/*
 * Runs export, pre-import check and import against the IPC command server by creating a fresh
 * ProductSelectorCommandClient for each call and mapping its boolean outcome to a ProcessResult.
 * Each client launches the server process and drives one command over a named pipe, so no state
 * carries between calls. Export and import also need the server's reported failed count to be
 * zero, while the pre-import check needs only a true command result.
 */
using System.Threading;
using System.Threading.Tasks;

using Serilog;

using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Extensions;

namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class IpcExpertEstimationService : IExpertEstimationService
    {
        private readonly ILogger _logger;

        public IpcExpertEstimationService(ILogger logger)
        {
            _logger = logger;
        }

        public Engine.ServerType ServerType => Engine.ServerType.IPC;

        public async Task<ProcessResult> ExportAsync(IProgressReporter progressReporter, string serverExePath, string logMessagePrefix, CancellationToken cancellationToken)
        {
            var client = new ProductSelectorCommandClient(progressReporter, serverExePath, _logger, cancellationToken);

            // The value is the command's own result: false when the launch failed or the
            // connection closed before the server reported completion.
            var serverProcessStarted = await client.ExportAsync();
            if (serverProcessStarted)
            {
                // FailedCount is set only by the server's summary callback and starts at zero on
                // this new client, so a server that sends no summary counts as having no failures.
                if (client.FailedCount == 0)
                {
                    return ProcessResult.Success;
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                progressReporter.LogAndReport("Export was cancelled.", logMessagePrefix);
            }

            return ProcessResult.Error("Export has failed.");
        }

        public async Task<ProcessResult> PreImportAsync(IProgressReporter progressReporter, string serverExePath, string logMessagePrefix, CancellationToken cancellationToken)
        {
            var client = new ProductSelectorCommandClient(progressReporter, serverExePath, _logger, cancellationToken);

            // Success needs only the command's true result; the failed count is not consulted for
            // this check.
            var serverProcessStarted = await client.PreImportCheckAsync().ConfigureAwait(false);
            if (serverProcessStarted)
            {
                return ProcessResult.Success;
            }

            progressReporter.LogAndReport("Pre Import check has failed.", logMessagePrefix);
            return ProcessResult.Error("Pre Import check has failed.");
        }

        public async Task<ProcessResult> ImportAsync(IProgressReporter progressReporter, string serverExePath, string logMessagePrefix, CancellationToken cancellationToken)
        {
            var client = new ProductSelectorCommandClient(progressReporter, serverExePath, _logger, cancellationToken);

            var importSucceeded = await client.ImportAsync().ConfigureAwait(false) && client.FailedCount == 0;

            // The cancellation note is logged whether or not the import succeeded; the returned
            // result still comes from importSucceeded.
            if (cancellationToken.IsCancellationRequested)
            {
                progressReporter.LogAndReport("Import was cancelled.", logMessagePrefix);
            }

            return importSucceeded ? ProcessResult.Success : ProcessResult.Error("Import has failed.");
        }
    }
}
