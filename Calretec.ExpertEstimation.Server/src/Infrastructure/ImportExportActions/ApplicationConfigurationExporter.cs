using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Extensions;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    /// <summary>
    /// Writes this server's settings (the list in ServerApplicationConfigurationFactory) to
    /// ServerApplicationConfiguration.acf in the exports folder, encrypted JSON like the aggregate
    /// files, so the import on the new version (ApplicationConfigurationImporter) can carry them
    /// over. A file left by an earlier export is archived first.
    /// </summary>
    public class ApplicationConfigurationExporter : ExportActionBase, IExportAction
    {
        private readonly IServerApplicationConfigurationFactory _serverApplicationConfigurationFactory;

        public ApplicationConfigurationExporter(IServerApplicationConfigurationFactory serverApplicationConfigurationFactory)
        {
            _serverApplicationConfigurationFactory = serverApplicationConfigurationFactory;
        }

        public override int Order => 0;

        public override string Name => "Server Configuration Exporter";

        public override Task<bool> ExportAsync(string archiveFolder, CancellationToken cancellationToken)
        {
            ArchiveFolder = archiveFolder;
            DoOnServerProgress("Exporting server configuration settings.");

            var filePath = Path.Combine(FolderPaths.Exports, ApplicationConfigurationImporter.ConfigurationFileName);
            FileArchiver.Archive(ArchiveFolder, filePath, "(Existed prior to export)");

            var configuration = _serverApplicationConfigurationFactory.GetServerApplicationConfigurationForExport();
            var json = JsonConvert.SerializeObject(configuration, JsonDocumentOperations.Settings);
            File.WriteAllBytes(filePath, System.Text.Encoding.UTF8.GetBytes(json).Encrypt());

            DoOnServerProgress("Exporting server configuration settings complete.");
            return Task.FromResult(true);
        }
    }
}
