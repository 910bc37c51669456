/*
 * Writes the server-wide aggregates to encrypted data files in the exports folder as one step of
 * an export run. ExportAsync records the archive folder, does the work synchronously and returns
 * an already completed task. Any .adf files already in the exports folder go to the archiver
 * first. Then seven repositories, resolved from one Autofac lifetime scope, each supply an
 * aggregate. Each aggregate is serialized to JSON, encoded as UTF-8, encrypted and written to a
 * file named after its runtime type. Progress messages are logged and raised through the base
 * class events around each aggregate.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public class SystemAggregateExporter : ExportActionBase, IExportSystemAggregates
    {
        public override int Order => 1;

        public override string Name => "System Aggregate Exporter";

        public override Task<bool> ExportAsync(string archiveFolder, CancellationToken cancellationToken)
        {
            ArchiveFolder = archiveFolder;
            return Task.FromResult(ExportSystemAggregates());
        }

        private bool ExportSystemAggregates()
        {
            DoOnServerProgress("Exporting system aggregates started.");

            var existingFiles = Directory.GetFiles(FolderPaths.Exports, "*.adf", SearchOption.TopDirectoryOnly);
            // Earlier files go to the archiver, with the note "(Existed prior to export)", before
            // any write, because each write below replaces a file of the same name.
            FileArchiver.ArchiveMany(ArchiveFolder, existingFiles, "(Existed prior to export)");

            // The scope is disposed at the end of the block, so the repositories are used only
            // inside it.
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var lookupsProvider = scope.Resolve<IServerLookupsRepository>();
                var serverConfigurationProvider = scope.Resolve<IServerConfigurationRepository>();
                var securityConfigurationProvider = scope.Resolve<IServerSecurityConfigurationRepository>();
                var projectFoldersProvider = scope.Resolve<IProjectFoldersRepository>();
                var projectSecurityProvider = scope.Resolve<INodeSecurityConfigurationRepository>();
                var reportConfigurationProvider = scope.Resolve<IReportConfigurationsRepository>();
                var serverPoliciesConfigurationProvider = scope.Resolve<IServerPoliciesConfigurationRepository>();

                DoOnServerProgress("Exporting server lookups.");
                // A null repository result is replaced by a new empty aggregate, so all seven
                // files are written even when nothing is stored.
                WriteAggregateDataFile(lookupsProvider.GetLookups() ?? new ServerLookups());

                DoOnServerProgress("Exporting server configuration.");
                WriteAggregateDataFile(serverConfigurationProvider.GetConfiguration() ?? new ServerConfiguration());

                DoOnServerProgress("Exporting server security configuration.");
                WriteAggregateDataFile(securityConfigurationProvider.GetConfiguration() ?? new ServerSecurityConfiguration());

                DoOnServerProgress("Exporting project folders.");
                WriteAggregateDataFile(projectFoldersProvider.GetForRead() ?? new ProjectFolders());

                DoOnServerProgress("Exporting project level security configuration.");
                // GetForRead is cast with as, so a result of another type is treated like null and
                // an empty NodeSecurityConfigurations is written.
                WriteAggregateDataFile(projectSecurityProvider.GetForRead() as NodeSecurityConfigurations ?? new NodeSecurityConfigurations());

                DoOnServerProgress("Exporting report configurations.");
                WriteAggregateDataFile(reportConfigurationProvider.GetReportConfigurations() ?? new ReportConfigurations());

                DoOnServerProgress("Exporting server policies configuration.");
                WriteAggregateDataFile(serverPoliciesConfigurationProvider.GetConfiguration() ?? new ServerPoliciesConfiguration());
            }

            DoOnServerProgress("Exporting system aggregates complete.");

            // Always true when reached; any failure leaves the method as an exception.
            return true;
        }

        private void WriteAggregateDataFile<T>(T aggregate) where T : Aggregate
        {
            // The name comes from the runtime type. For example, a ServerLookups instance becomes
            // "ServerLookups.adf", the same name the importer builds from typeof(T).Name to find
            // the file again.
            string filename = $"{aggregate.GetType().Name}.adf";
            var json = JsonConvert.SerializeObject(aggregate, JsonDocumentOperations.Settings);
            var data = System.Text.Encoding.UTF8.GetBytes(json).Encrypt();
            File.WriteAllBytes(Path.Combine(FolderPaths.Exports, filename), data);
        }
    }
}
