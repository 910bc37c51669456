/*
 * Contract for a service bound to one ServerType. It runs export, pre-import and import steps
 * against a server executable. Each step reports progress, prefixes its log messages, honours
 * cancellation and returns a ProcessResult.
 */
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.Core.Engine;

public interface IExpertEstimationService
{
    ServerType ServerType { get; }

    Task<ProcessResult> ExportAsync(
        IProgressReporter progressReporter,
        string serverExePath,
        string logMessagePrefix,
        CancellationToken cancellationToken);

    Task<ProcessResult> PreImportAsync(
        IProgressReporter progressReporter,
        string serverExePath,
        string logMessagePrefix,
        CancellationToken cancellationToken);

    Task<ProcessResult> ImportAsync(
        IProgressReporter progressReporter,
        string serverExePath,
        string logMessagePrefix,
        CancellationToken cancellationToken);
}
