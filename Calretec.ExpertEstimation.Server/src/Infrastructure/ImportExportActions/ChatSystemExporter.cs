/*
 * Export step for chat data, ordered 3 among the export actions. It opens an Autofac lifetime
 * scope and builds a ChatExportService from the ancillary ChatData.db path, the exports folder and
 * the archive folder. It runs the export and reports the start and the outcome through
 * DoOnServerProgress.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public class ChatSystemExporter : ExportActionBase, IExportChatSystem
    {
        public override int Order => 3;

        public override string Name => "Chat System Exporter";

        public override Task<bool> ExportAsync(string archiveFolder, CancellationToken cancellationToken)
        {
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var exporter = scope.Resolve<ChatExportService.Factory>().Invoke(
                    Path.Combine(FolderPaths.AncillaryDatabase, "ChatData.db"),
                    FolderPaths.Exports,
                    archiveFolder
                );

                DoOnServerProgress("Chat data export started.");
                // The export runs synchronously on the calling thread. Its bool is returned in an
                // already completed task, and the scope is disposed before the caller awaits it.
                bool result = exporter.ExportChatSystem(true);
                string message = result ? "completed successfully" : " failed";
                DoOnServerProgress($"Chat data export {message}.");

                return Task.FromResult(result);
            }
        }
    }
}
