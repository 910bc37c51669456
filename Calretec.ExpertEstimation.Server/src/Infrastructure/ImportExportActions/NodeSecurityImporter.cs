/*
 * Import step that loads node security configurations in three phases, each committed through its
 * own unit of work. First it decrypts an exported JSON file from the exports folder and merges
 * each configuration into the writable set. In the same phase, when legacy settings are given, it
 * copies their group privileges onto the root node (Id Guid.Empty). Next it adds a default
 * configuration for each project folder that has none. Last it runs the cleanup service for
 * unrelated nodes. The result is the AND of the phase results, and a decryption or parse error is
 * thrown rather than reported.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public class NodeSecurityImporter : ImportActionBase
    {
        public override string Name => "Node Security Import";
        public override int Order => 30;

        public override Task<ImportActionResult> ImportAsync(string archiveFolder, LegacyServerSecurityConfiguration legacySettings, CancellationToken cancellationToken)
        {
           
            DoOnServerProgress("Node Security Import started.");
            // Must be set before UpdateNodeConfigurations runs. ImportNodeSecurity reads
            // ArchiveFolder when it moves the processed file.
            ArchiveFolder = archiveFolder;

            var result = UpdateNodeConfigurations(legacySettings);
            DoOnServerProgress($"Node Security Import {(result ? "completed successfully." : "failed.")}");

            return Task.FromResult(result ? ImportActionResult.Success : ImportActionResult.ErrorContinue);
        }

        private bool UpdateNodeConfigurations(LegacyServerSecurityConfiguration legacySettings)
        {
            bool creationResult;
            // Starts as false. With legacy settings but no root node, the overall result is
            // therefore false; with null legacy settings the value is ignored.
            bool importLegacySecurityResult = false;
            bool importNodeSecurityResult;
            bool removeUnrelatedConfigurations;

            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var unitOfWork = scope.Resolve<IUnitOfWork>();
                var rootNodeConfigurations = scope.Resolve<INodeSecurityConfigurationRepository>().GetForWrite(unitOfWork);

                // Both the file import and the legacy step change the same writable set, so the
                // single Commit below persists both.
                importNodeSecurityResult = ImportNodeSecurity(rootNodeConfigurations);

                if (legacySettings != null)
                {
                    // The root node is the configuration whose Id is Guid.Empty. When it is
                    // absent, no legacy privileges are applied.
                    var rootNode = rootNodeConfigurations.SecurityConfigurations.FirstOrDefault(c => c.Id == Guid.Empty);
                    if(rootNode != null)
                        importLegacySecurityResult = AddLegacyServerSecurityToRootNode(rootNode, legacySettings, unitOfWork);
                }

                // Commits before the next two phases start, and each of those opens its own scope
                // and unit of work.
                unitOfWork.Commit();
            }
            // These phases run even when the earlier phase failed. Each returns true unless it
            // throws.
            creationResult = CreateNodeConfigurationsForFolders();
            removeUnrelatedConfigurations = RemoveUnrelatedNodeConfigurations();

            // Example: with null legacy settings and true from each phase, the result is Success.
            // With legacy settings but no root node, importLegacySecurityResult stays false, so
            // the result is ErrorContinue.
            return importNodeSecurityResult && (legacySettings == null || importLegacySecurityResult) && creationResult && removeUnrelatedConfigurations;
        }

        private bool ImportNodeSecurity(INodeSecurityConfigurations existingConfiguration)
        {
            string filename = $"{NodeSecurityConfigurations.FileName}{NodeSecurityConfigurations.FileNameExtension}";
            var fullFilePath = Path.Combine(FolderPaths.Exports, filename);
            // A missing export file counts as success, so the later phases still run.
            if (!File.Exists(fullFilePath))
            {
                DoOnServerProgress($"Node security configuration file {fullFilePath} was not found. Skipping security import.");
                return true;
            }
            DoOnServerProgress($"Found Node security configuration file {fullFilePath}");

            NodeSecurityConfigurations nodeSecurityConfigurations;
            try
            {
                var filebytes = File.ReadAllBytes(Path.Combine(FolderPaths.Exports, filename));
                // The file is encrypted. The decrypted bytes are read as UTF-8 JSON and bound with
                // the shared JsonDocumentOperations serializer.
                byte[] decryptedJson = CryptographyExtensions.Decrypt(filebytes, default(Rfc2898DeriveBytes));
                nodeSecurityConfigurations =  JObject.Parse(Encoding.UTF8.GetString(decryptedJson)).ToObject<NodeSecurityConfigurations>(JsonDocumentOperations.Serializer);
            }
            catch (Exception e)
            {
                DoOnServerProgress("[NodeSecurityImporter][ImportNodeSecurity] failed to deserialize JSON.");
                Log.Error(e, "[NodeSecurityImporter][ImportNodeSecurity] failed to deserialize JSON.");
                // The exception is rethrown. A corrupt or unreadable file therefore aborts the
                // whole action instead of returning ErrorContinue, and the caller's Commit is
                // never reached.
                throw;
            }
            
            // A null or empty result returns true without archiving, so the file stays in the
            // exports folder.
            if (nodeSecurityConfigurations == null)
            {
                DoOnServerProgress("No node security configurations to import.");
                return true;
            }

            if (nodeSecurityConfigurations.SecurityConfigurations.IsNullOrEmpty())
            {
                DoOnServerProgress("SecurityConfigurations was empty, skipping security import.");
                return true;
            }

            DoOnServerProgress($"Importing {nodeSecurityConfigurations.SecurityConfigurations.Count()} security configurations.");
            foreach (var newConfiguration in nodeSecurityConfigurations.SecurityConfigurations)
            {
                // Each imported configuration goes through AddOrUpdateConfiguration on the
                // writable set.
                existingConfiguration.AddOrUpdateConfiguration(newConfiguration);
            }
            // The file is archived here, before the caller commits. It is moved even if that
            // Commit later fails.
            FileArchiver.Archive(ArchiveFolder, fullFilePath);
            return true;
        }

        private bool AddLegacyServerSecurityToRootNode(NodeSecurityConfiguration rootNode, LegacyServerSecurityConfiguration legacySettings, IUnitOfWork unitOfWork)
        {
            // With no group privileges, the root node is left untouched and not registered as
            // changed.
            if (legacySettings.GroupPrivileges.IsNullOrEmpty())
                return true;

            DoOnServerProgress($"Found {legacySettings.GroupPrivileges.Count} group security settings, importing...");

            foreach (var kvp in legacySettings.GroupPrivileges)
            {
                DoOnServerProgress($"Adding group {kvp.Key.ToString()} with {kvp.Value.Count} privileges to root node.");
                // Each dictionary key is a group, and its privilege collection is copied to an
                // array for SetGroupPrivileges.
                rootNode.SetGroupPrivileges(kvp.Key, kvp.Value.ToArray());
            }

            // Registers the root node with the caller's unit of work, so the caller's Commit
            // covers these changes.
            unitOfWork.RegisterShardChanged(rootNode);
            
            return true;
        }

        private bool CreateNodeConfigurationsForFolders()
        {
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var unitOfWork = scope.Resolve<IUnitOfWork>();
                var folderRepository = scope.Resolve<IProjectFoldersRepository>();
                var configurationRepository = scope.Resolve<INodeSecurityConfigurationRepository>();

                var configuration = configurationRepository.GetForWrite(unitOfWork);
                var folders = folderRepository.GetForRead();
                // Keys the existing configurations by Id, so folders that already have one are
                // skipped.
                var dict = configuration.SecurityConfigurations.ToDictionaryWithCapacity(k => k.Id);

                foreach (ProjectFolder folder in folders.Folders)
                {
                    if (dict.ContainsKey(folder.Id))
                        continue;

                    // Each new configuration takes the folder's Id and both boolean flags set to
                    // true.
                    var newConfiguration = new NodeSecurityConfiguration(folder.Id, true, true);
                    configuration.AddOrUpdateConfiguration(newConfiguration);
                }
                unitOfWork.Commit();
            }
            return true;
        }

        private bool RemoveUnrelatedNodeConfigurations()
        {
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var unitOfWork = scope.Resolve<IUnitOfWork>();
                var cleanupService = scope.Resolve<ICleanupUnrelatedNodeSecurity>();
                // The cleanup service's changes are persisted by this scope's Commit.
                cleanupService.Cleanup();
                unitOfWork.Commit();
            }
            return true;
        }
    }
}
