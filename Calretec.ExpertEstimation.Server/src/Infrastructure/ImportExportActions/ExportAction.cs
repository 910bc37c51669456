/*
 * Contracts for the steps of archive export and import. Each step has a Name and an Order and
 * raises progress and summary events. Both kinds work on an archive folder and accept a
 * cancellation token: export reports success as a bool, and import returns an ImportActionResult.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Server.Events;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public interface IExportAction : IImportExportAction
    {
        Task<bool> ExportAsync(string archiveFolder, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IImportAction : IImportExportAction
    {
        Task<ImportActionResult> ImportAsync(string archiveFolder, Domain.Entities.SecurityConfigurationAggregate.LegacyServerSecurityConfiguration legacySettings, CancellationToken cancellationToken);
    }

    public interface IImportExportAction
    {
        int Order { get; }

        string Name { get; }

        event EventHandler<ServerProgressEventArgs> ServerProgress;

        event EventHandler<ServerCommandSummaryEventArgs> ServerCommandSummary;
    }
}
