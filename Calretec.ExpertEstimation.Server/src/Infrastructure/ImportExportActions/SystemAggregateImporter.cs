/*
 * Restores the server-wide aggregates from the encrypted .adf files in the exports folder as one
 * step of an import run. ImportAsync records the archive folder and runs synchronously. All six
 * aggregates are added to one unit of work, which is committed once; after that, every
 * IStartOnImport service in the scope is started. Each file is decrypted, parsed to JSON, brought
 * up to date by the migrations found for its type, deserialized and then archived. A type with no
 * file gets a new default aggregate. Any exception is logged as fatal and turned into ErrorExit.
 */
using Autofac;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.Server.Database;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public class SystemAggregateImporter : ImportActionBase
    {
        public override string Name => "System Aggregate Importer";

        public override int Order => 10;

        public override Task<ImportActionResult> ImportAsync(string archiveFolder, 
            LegacyServerSecurityConfiguration legacySettings, CancellationToken cancellationToken)
        {
            ArchiveFolder = archiveFolder;
            return Task.FromResult(ImportSystemAggregates(legacySettings));
        }

        private ImportActionResult ImportSystemAggregates(LegacyServerSecurityConfiguration legacySettings)
        {
            try
            {
                using (var scope = IoC.Container.BeginLifetimeScope())
                {
                    DoOnServerProgress("Importing system aggregates started.");

                    var unitOfWork = scope.Resolve<IUnitOfWork>();

                    ImportSystemAggregate<ServerLookups>(ArchiveFolder, unitOfWork);
                    ImportSystemAggregate<ServerConfiguration>(ArchiveFolder, unitOfWork);

                    // When legacy settings are given, the security aggregate is built from them,
                    // and any ServerSecurityConfiguration.adf file is neither read nor archived.
                    if (legacySettings == null)
                        ImportSystemAggregate<ServerSecurityConfiguration>(ArchiveFolder, unitOfWork);
                    else
                        ImportLegacySecurityAggregate(legacySettings, unitOfWork);

                    ImportSystemAggregate<ProjectFolders>(ArchiveFolder, unitOfWork);
                    ImportSystemAggregate<ReportConfigurations>(ArchiveFolder, unitOfWork);
                    ImportSystemAggregate<ServerPoliciesConfiguration>(ArchiveFolder, unitOfWork);

                    // Commit happens only after every aggregate has been added, and the starters
                    // below run only after it. An exception from a starter still yields ErrorExit
                    // even though the commit has already happened.
                    unitOfWork.Commit();

                    foreach (var startAfterRepositoryFill in scope.Resolve<IEnumerable<IStartOnImport>>())
                    {
                        startAfterRepositoryFill.Start();
                    }

                    DoOnServerProgress("Importing system aggregates complete.");

                    return ImportActionResult.Success;
                }
            }
            catch (Exception ex)
            {
                Log.Fatal(ex, "[SystemAggregateImporter] failed to import");
            }
            return ImportActionResult.ErrorExit;
        }


        /// <summary>
        /// The file is archived only after it has been read and migrated. A file that fails to
        /// decrypt, parse or migrate stays in the exports folder, and the exception ends the whole
        /// import.
        /// </summary>
        private T ImportSystemAggregate<T> (string archiveFolder, IUnitOfWork unitOfWork)
            where T : Aggregate, ISystemAggregate, new()
        {
            var t = typeof(T);

            Log.Verbose("Importing type {AggregateType}", t.Name);

            var adfFileName = t.Name + ".adf";
            var fullPath = Path.Combine(FolderPaths.Exports, adfFileName);
            T aggregate;

            if (File.Exists(fullPath))
            {
                aggregate = ReadAggregateDataFile<T>();
                FileArchiver.Archive(archiveFolder, fullPath);
            }
            else
            {
                Log.Verbose("No data file found for type {AggregateType}. A new aggregate will be created.", t.Name);
                aggregate = new T();
            }

            unitOfWork.Add(aggregate);

            return aggregate;
        }

        private void ImportLegacySecurityAggregate(LegacyServerSecurityConfiguration legacySettings, IUnitOfWork unitOfWork)
        {
            // Users, groups and logins are copied into arrays before the new aggregate is built;
            // the second constructor argument is always false.
            var users = legacySettings.SecurityUsers.Users.ToArray();
            var groups = legacySettings.SecurityGroups.Groups.ToArray();
            var logins = legacySettings.SecurityLogins.Logins.ToArray();
            var migratedAggregate = new ServerSecurityConfiguration(legacySettings.IsSecurityEnabled, false,
                new SecurityGroups(groups), new SecurityUsers(users), new SecurityLogins(logins), legacySettings.SchemaVersion);
            unitOfWork.Add(migratedAggregate);
        }

        private T ReadAggregateDataFile<T>()
            where T : Aggregate, ISystemAggregate
        {
            string filename = $"{typeof(T).Name}.adf";
            byte[] data = File.ReadAllBytes(Path.Combine(FolderPaths.Exports, filename));

            // Decrypt reverses the exporter's Encrypt. Parsing into a JObject rather than T lets
            // migrations edit the raw JSON before typed deserialization.
            var jsonString = System.Text.Encoding.UTF8.GetString(data.Decrypt());
            var jobject = JObject.Parse(jsonString);

            MigrateAggregate<T>(jobject);

            return jobject.ToObject<T>(JsonDocumentOperations.Serializer);
        }

        private void MigrateAggregate<T>(JObject source)
        {
            // A file without a SchemaVersion property, or with a non-numeric one, fails this cast.
            var sourceSchemaVersion = (int)source["SchemaVersion"];

            // Migrators are found by reflection in the assembly that declares
            // IAggregateMigration<T>. Only concrete classes that implement it for this T, carry
            // MigratorAttribute and have a ToVersion above the file's version are kept, sorted
            // ascending. For example, a file at version 2 with migrators to 3, 5 and 4 runs 3,
            // then 4, then 5, and ends at 5. Each migrator needs a public parameterless
            // constructor, and instances are created only as the loop reaches them.
            var migrations = typeof(IAggregateMigration<T>).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(IAggregateMigration<T>).IsAssignableFrom(t))
                .Select(t => new { t, metadata = t.GetCustomAttribute<MigratorAttribute>() })
                .Where(a => a.metadata != null && a.metadata.ToVersion > sourceSchemaVersion)
                .OrderBy(a => a.metadata.ToVersion)
                .Select(a => new { Instance = (IAggregateMigration<T>)Activator.CreateInstance(a.t), a.metadata.ToVersion });

            foreach (var migration in migrations)
            {
                try
                {
                    migration.Instance.Migrate(source);
                    // Writing the new version after each step keeps the final JSON's SchemaVersion
                    // equal to the last migration applied.
                    source["SchemaVersion"] = migration.ToVersion;
                }
                catch
                {
                    Log.Error("Error migrating system aggregate to version {MigrationVersion}.", migration.ToVersion);
                    // Rethrowing after the log lets the error reach ImportSystemAggregates, which
                    // logs it as fatal and returns ErrorExit.
                    throw;
                }
            }
        }
    }
}
