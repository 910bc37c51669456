/*
 * Import step for chat data, ordered 40 among the import actions. It resolves a ChatImportService
 * for the exports folder and runs the import. On success it moves the chat export file into the
 * archive folder. Progress is reported before and after the import.
 */
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public sealed class ChatSystemImporter : ImportActionBase
    {
        public override string Name => "Chat Import";
        
        public override int Order => 40;

        public override Task<ImportActionResult> ImportAsync(string archiveFolder, LegacyServerSecurityConfiguration legacySettings, CancellationToken cancellationToken)
        {
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var importer = scope.Resolve<ChatImportService.Factory>().Invoke(FolderPaths.Exports);
                DoOnServerProgress("Chat data import started.");

                bool result = importer.ImportChatData();

                if (result)
                {
                    // The path is joined with a literal backslash rather than Path.Combine. Only
                    // the file named ChatImportService.ExportFileName is archived, and only after
                    // a successful import; after a failure it stays in the exports folder.
                    string newFilename = $@"{FolderPaths.Exports}\{ChatImportService.ExportFileName}";
                    FileArchiver.Archive(archiveFolder, newFilename);
                }

                string message = result ? "completed successfully" : " failed";
                DoOnServerProgress($"Chat data import {message}.");

                // A failed import maps to ErrorContinue, not to a thrown exception.
                return Task.FromResult(result ? ImportActionResult.Success : ImportActionResult.ErrorContinue);
            }
        }
    }
}
