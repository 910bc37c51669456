/*
 * Drives the server's upgrade path. ExportAsync writes data out through ordered export actions,
 * PreImportChecks and PreImport prepare the machine, and ImportAsync feeds the exported data back
 * through ordered import actions. Both runs resolve their actions from a fresh Autofac lifetime
 * scope, sort them by Order, and forward each action's progress and summary events to the caller's
 * callbacks. One timestamped archive folder, cached in a static field, is shared by every step in
 * the process. Export leaves an in-progress marker until it finishes, and the import-side checks
 * later look for that marker.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.Events;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExport;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreImport;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.Strategies.Import;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.WebServices.Messages;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Import
{
    [SuppressMessage("ReSharper", "NotAccessedField.Local")]
    internal static class ImportExportService
    {
        /// <summary>
        /// Null until the first GetOrCreateArchiveFolder call; after that, every caller in the
        /// process gets the same path.
        /// </summary>
        private static string _archiveFolderPath;
        
        public static string GetOrCreateArchiveFolder()
        {
            // The timestamp is taken only on the first call, so later calls reuse that folder even
            // minutes later. The format gives a per-second name of year, month, day, hour, minute
            // and second joined by hyphens, placed under the exports folder.
            if (_archiveFolderPath == null)
            {
                _archiveFolderPath = Path.Combine(Common.FolderPaths.Exports, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
            }

            // Runs on every call, so the folder is recreated if it was deleted after its path was
            // cached.
            CreateFolderIfNotExists(_archiveFolderPath);

            return _archiveFolderPath;
        }

        public static async Task<bool> ExportAsync(string exportsFolder, Action<object, ServerProgressEventArgs> onServerProgress,
            Action<object, ServerCommandSummaryEventArgs> onServerCommandSummary,
            CancellationToken cancellationToken)
        {
            // The exportsFolder argument is only made to exist here; the exporters themselves
            // write into the shared archive folder.
            CreateFolderIfNotExists(exportsFolder);

            // Constructing PreExportChecks already writes the export in-progress marker, so the
            // marker stays behind if the checks or any exporter fail. RunChecks throws on a failed
            // check, and that exception leaves this method uncaught.
            var preExportChecks = new PreExportChecks();
            preExportChecks.RunChecks();

            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var exporters = GetActions<IExportAction>(scope);

                // Each Action callback is wrapped as an EventHandler so it can be subscribed to
                // the exporters' events; a null callback gives a null handler and no subscription.
                var serverProgressHandler = onServerProgress == null ? (EventHandler<ServerProgressEventArgs>) null : (sender, args) => onServerProgress(sender, args);
                var serverCommandSummaryHandler = onServerCommandSummary == null ? (EventHandler<ServerCommandSummaryEventArgs>) null : (sender, args) => onServerCommandSummary(sender, args);

                foreach (var exporter in exporters)
                {
                    if (serverProgressHandler != null)
                    {
                        exporter.ServerProgress += serverProgressHandler;
                    }

                    if (serverCommandSummaryHandler != null)
                    {
                        exporter.ServerCommandSummary += serverCommandSummaryHandler;
                    }

                    // Exporters run one at a time in ascending Order. The first one to return
                    // false stops the loop, so later exporters are skipped and OnExportComplete is
                    // never reached.
                    var result = await exporter.ExportAsync(GetOrCreateArchiveFolder(), cancellationToken);
                    if (!result)
                    {
                        Log.Information("{exporter} failed. Export operation will exit.", exporter.Name);
                        return false;
                    }
                }

                // The marker is removed only here, so VerifyExportCompleted reports success only
                // after an export in which every exporter returned true.
                preExportChecks.OnExportComplete();
                Log.Information("Export operation completed successfully");
                return true;
            }
        }

        public static bool PreImport()
        {
            // The application configuration import must succeed first; if it fails, the method
            // returns false before any check or archiving runs.
            var configurationImporter = new ApplicationConfigurationImporter();
            var importResult = configurationImporter.Import();

            if (importResult != ImportActionResult.Success)
            {
                Log.Fatal("[SVC] Importing server configuration failed. Import process will terminate.");
                return false;
            }

            // Any exception from the pre-import checks, including the one thrown for a failed
            // check, becomes a false result and nothing is archived.
            try
            {
                var preChecks = new PreImportChecks();
                preChecks.RunChecks();
            }
            catch (Exception)
            {
                return false;
            }

            // The config file is archived into the shared timestamped folder, while the databases
            // go to the separate Archive folder below.
            configurationImporter.ArchiveConfigFile(GetOrCreateArchiveFolder());

            Log.Information("Importing custom configurations");

            Log.Information("Archiving databases...");
            // This zips and then deletes the existing database folders, so it has to come last,
            // after every check has passed.
            ArchiveDatabases(Common.FolderPaths.Archive);
            Log.Information("Archiving databases complete.");
            return true;
        }

        public static bool PreImportChecks(Action<object, ServerProgressEventArgs> onServerProgress)
        {
            // Both checks always run, even after the first one fails, so the caller hears about
            // every failure; the result is true only if neither failed.
            var passed = true;
            var preImportHardDriveSpaceCheckStrategy = new PreImportHardDriveSpaceCheckStrategy();
            var result = preImportHardDriveSpaceCheckStrategy.Run();
            if (result.Passed == false)
            {
                passed = false;
                var progressUpdatePayload = $"Hard Drive space check has failed.\r\n{result.ErrorMessage}";
                Log.Error(progressUpdatePayload);
                // onServerProgress is invoked without a null check here and below, so this method
                // needs a non-null callback.
                onServerProgress(null, new ServerProgressEventArgs(progressUpdatePayload, false));
            }

            if (UpgradeVerificationCheck.VerifyExportCompleted() == false)
            {
                passed = false;
                var progressUpdatePayload = "Previous Export failed.";
                Log.Error(progressUpdatePayload);
                onServerProgress(null, new ServerProgressEventArgs(progressUpdatePayload, false));
            }

            var successOrFailed = $"Preimport checks have {(passed == true ? "passed": "failed")}.";
            // The closing summary is always sent with true as its second argument, whatever the
            // outcome, while the failure messages use false.
            onServerProgress(null, new ServerProgressEventArgs(successOrFailed, true));

            return passed;
        }

        public static async Task<ImportActionResult> ImportAsync(string exportsFolder, Action<object, ServerProgressEventArgs> onServerProgress, Action<object, ServerCommandSummaryEventArgs> onServerCommandSummary,
            CancellationToken cancellationToken)
        {
            Log.Information("Importing Configuration and Projects.");
            // The global mass-import flag is set before the early return, so it is on even when
            // there is nothing to import.
            CommonConstants.MassImport = true;

            // A missing exports folder means there was no earlier export, and that counts as
            // success rather than an error.
            if (!Directory.Exists(exportsFolder))
            {
                Log.Warning("No previous exports exist. Import will finish.");
                return ImportActionResult.Success;
            }

            var archiveFolder = GetOrCreateArchiveFolder();

            // Loaded before any action runs and passed to each one; it is null when the security
            // file is absent or holds no entries.
            var legacySettings = GetLegacySecurityConfiguration(exportsFolder, archiveFolder);
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var importActions = GetActions<IImportAction>(scope);

                // An empty list of registered import actions is treated as a critical error, not
                // as a successful no-op.
                if (importActions.Length == 0)
                {
                    Log.Error("No Import Actions!");
                    return ImportActionResult.ErrorExit;
                }

                var nonFatalErrors = 0;

                var serverProgressHandler = onServerProgress == null ? (EventHandler<ServerProgressEventArgs>)null : (sender, args) => onServerProgress(sender, args);
                var serverCommandSummaryHandler = onServerCommandSummary == null ? (EventHandler<ServerCommandSummaryEventArgs>) null : (sender, args) => onServerCommandSummary(sender, args);

                foreach (var importAction in importActions)
                {
                    if (serverProgressHandler != null)
                    {
                        importAction.ServerProgress += serverProgressHandler;
                    }

                    if (serverCommandSummaryHandler != null)
                    {
                        importAction.ServerCommandSummary += serverCommandSummaryHandler;
                    }

                    Log.Information($"Import Action {importAction.Name} - Start (Order:{importAction.Order})");
                    // Each result is handled one of three ways. ErrorExit returns at once and
                    // skips archiving the configuration file. ErrorContinue is counted and the
                    // loop goes on. Any other result just continues. For example, five actions
                    // with two returning ErrorContinue end with nonFatalErrors at 2 and an overall
                    // result of ErrorContinue.
                    var action = await importAction.ImportAsync(archiveFolder, legacySettings, cancellationToken);
                    if (action == ImportActionResult.ErrorExit)
                    {
                        Log.Error($"Import Action {importAction.Name} - Critical Error)");
                        return action;
                    }

                    if (action == ImportActionResult.ErrorContinue)
                    {
                        nonFatalErrors++;
                        Log.Error($"Import Action {importAction.Name} - Non-Critical Error, import will continue.)");
                    }

                    Log.Information($"Import Action {importAction.Name} - End (Order:{importAction.Order})");
                }

                // Runs only when no action aborted, so after an ErrorExit the exported
                // configuration file stays in the exports folder.
                ArchiveApplicationConfiguration(exportsFolder, archiveFolder);

                if (nonFatalErrors > 0)
                {
                    Log.Warning("Import process completed with warnings, please review log for details.");
                    return ImportActionResult.ErrorContinue;
                }

                Log.Information("Import process completed successfully.");
                return ImportActionResult.Success;
            }
        }

        public static void CreateFolderIfNotExists(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
        }

        public static void ArchiveDatabases(string archivePath)
        {
            // The archive folder is created even when there turns out to be nothing to archive.
            CreateFolderIfNotExists(archivePath);
            
            // No reason to archive if no databases exist.
            if (Common.FolderPaths.DatabasePaths.Any(Directory.Exists) == false)
            {
                Log.Information("No existing databases found to archive, skipping.");
                return;
            }

            var archiveFilePath = BuildDatabaseArchiveName(archivePath);

            // The zip is written through a 20480-byte file buffer. Each existing database folder
            // is added with AddDirectoryToZip, and missing folders are logged and skipped.
            using (var fileStream = File.Create(archiveFilePath, 20480))
            {
                using (var archive = new ZipArchive(fileStream, ZipArchiveMode.Create))
                {
                    foreach (var databasePath in Common.FolderPaths.DatabasePaths)
                    {
                        var directoryInfo = new DirectoryInfo(databasePath);

                        if (directoryInfo.Exists == false)
                        {
                            Log.Warning("{name} Database does not exist in the specified location: {location}", directoryInfo.Name, directoryInfo.FullName);
                        }
                        else
                        {
                            Log.Information("Start adding {name} Database to archive.", directoryInfo.Name);

                            archive.AddDirectoryToZip(directoryInfo);

                            Log.Information("Finished adding {name} Database to archive.", directoryInfo.Name);

                            // Flushing to disk after each database limits how much buffered data a
                            // later failure could lose.
                            fileStream.Flush(true);
                        }
                    }
                }
            }

            // Checked only after the archive and its stream are disposed, so the zip is complete
            // before any original folder is touched.
            if (!File.Exists(archiveFilePath))
            {
                throw new FileNotFoundException("Archiving failed, output zip not found!", archiveFilePath);
            }

            // The originals are deleted only once the zip exists; folders that do not exist are
            // skipped.
            foreach (var databasePath in Common.FolderPaths.DatabasePaths)
            {
                var databaseFolder = new DirectoryInfo(databasePath);
                if (!databaseFolder.Exists)
                {
                    continue;
                }

                databaseFolder.DeleteEx();
            }
        }

        /// <summary>
        /// Builds the name Databases-, then a per-second timestamp, then .zip, under archivePath.
        /// The name only changes each second, so two calls within the same second produce the same
        /// path.
        /// </summary>
        private static string BuildDatabaseArchiveName(string archivePath)
        {
            var entryName = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
            var zipEntry = "Databases-" + entryName + ".zip";
            return Path.Combine(archivePath, zipEntry);
        }

        private static void ArchiveApplicationConfiguration(string exportsFolder, string archiveFolder)
        {
            // Archives the exported application configuration file if it exists; a missing file is
            // skipped without logging.
            var fileLocation = Path.Combine(exportsFolder, "ServerApplicationConfiguration.acf");

            if (File.Exists(fileLocation))
            {
                FileArchiver.Archive(archiveFolder, fileLocation, "");
            }
        }

        /// <summary>
        /// Retrieve ServerSecurityconfiguration from the exports folder
        /// </summary>
        /// <returns>LegacyServerSecurityConfiguration</returns>
        private static LegacyServerSecurityConfiguration GetLegacySecurityConfiguration(string exportsFolder,
            string archiveFolder)
        {
            Log.Information("[SVC] Attempting to retrieve legacy security configurations");
            var fileLocation = Path.Combine(exportsFolder, "ServerSecurityConfiguration.adf");

            // A missing security file gives null, the same result as a file with no entries.
            if (!File.Exists(fileLocation))
            {
                return null;
            }

            var readAllBytes = File.ReadAllBytes(Path.Combine(exportsFolder, "ServerSecurityConfiguration.adf"));
            // The file is stored encrypted. After Decrypt, the bytes are read as UTF-8 JSON and
            // mapped with the shared JsonDocumentOperations serializer.
            readAllBytes = readAllBytes.Decrypt();
            var jObject = Newtonsoft.Json.Linq.JObject.Parse(Encoding.UTF8.GetString(readAllBytes));
           
            var legacySettings = jObject.ToObject<LegacyServerSecurityConfiguration>(JsonDocumentOperations.Serializer);

            // if no groups with privileges and no users and no security groups then a null object is expected.
            if ((legacySettings.GroupPrivileges != null &&
                 legacySettings.GroupPrivileges.Any()) ||
                (legacySettings.SecurityUsers != null &&
                 legacySettings.SecurityUsers.Users.Any()) ||
                (legacySettings.SecurityGroups != null &&
                 legacySettings.SecurityGroups.Groups.Any()) ||
                (legacySettings.SecurityLogins != null &&
                 legacySettings.SecurityLogins.Logins.Any()))
            {
                // The file is archived only when at least one of the four collections has entries;
                // otherwise it stays in the exports folder and null is returned.
                FileArchiver.Archive(archiveFolder, fileLocation, "");
                return legacySettings;
            }

            return null;
        }

        private static TAction[] GetActions<TAction>(ILifetimeScope scope) where TAction : IImportExportAction
        {
            // Resolving IEnumerable returns every registered implementation in the scope. Sorting
            // by Order sets the run order, and OrderBy keeps ties in the order they were resolved.
            return scope.Resolve<IEnumerable<TAction>>().OrderBy(i => i.Order).ToArray();
        }
    }
}
