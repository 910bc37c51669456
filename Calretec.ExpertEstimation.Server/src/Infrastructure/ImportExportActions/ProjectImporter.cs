/*
 * Imports every top-level .ee4 file in the exports folder back into the database. Each successful
 * file is moved to the archive folder, and each failed one is moved, with a .log of its error,
 * into an ImportFailed folder. ImportAsync sets the archive folder, runs ImportProjectsAsync and
 * logs the outcome at a matching level. ImportProjectsAsync splits the files by size: smaller ones
 * are imported in parallel, then large ones one at a time, each through ExecuteImport and
 * ImportProject. Project metadata and security nodes are then built in one unit of work. Counters
 * are shared through Interlocked, failed names through a ConcurrentBag and timings under a lock.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

// ReSharper disable AccessToModifiedClosure

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    /// <inheritdoc cref="ImportActionBase" />
    public class ProjectImporter : ImportActionBase, IImportProjects
    {
        /// <summary>
        /// Default passed to GetValueOrDefault for "MaxConcurrentImports"; it can only lower the
        /// degree from ParallelHelper.
        /// </summary>
        private const int DefaultMaxConcurrentImports = 4;

        /// <summary>
        /// Threshold in bytes, compared against FileInfo.Length. A 5,000,000-byte file joins the
        /// parallel group, while a 20,000,000-byte file is imported alone after that group.
        /// </summary>
        private const long LargeProjectExportSize = 10485760L;

        /// <summary>
        /// Inserted into the warning and error messages that ImportAsync logs when some or all
        /// projects fail.
        /// </summary>
        private const string SupportPhoneNumber = "+1 555 0100";

        /// <inheritdoc />
        public override string Name => "Project Importer";

        /// <inheritdoc />
        public override int Order => 20;

        /// <inheritdoc />
        public override async Task<ImportActionResult> ImportAsync(
            string archiveFolder,
            LegacyServerSecurityConfiguration legacySettings,
            CancellationToken cancellationToken)
        {
            // Set first because ImportProject archives each successful file here and the
            // failed-import folder name is built from this path's last segment.
            ArchiveFolder = archiveFolder;

            var result = await ImportProjectsAsync(cancellationToken);
            // Success logs information, ErrorContinue logs a warning naming the failed folder, and
            // any other result (ErrorExit) logs an error.
            if (result.importActionResult == ImportActionResult.Success)
            {
                Log.Information("Project import successful");
            }
            else if (result.importActionResult == ImportActionResult.ErrorContinue)
            {
                Log.Warning(
                    "Project import has completed with some projects unable to be imported. " +
                    "These projects can be found in {failedImportFolder}.\r\n" +
                    "Please contact Calretec 24/7 Technical Support on {supportPhoneNumber} for assistance " +
                    "with the remaining projects.",
                    result.failedImportFolder,
                    SupportPhoneNumber);
            }
            else
            {
                Log.Error(
                    "Project import has been aborted as all projects have failed to import. " +
                    "These projects can be found in {failedImportFolder}.\r\n" +
                    "Please contact Calretec 24/7 Technical Support on {supportPhoneNumber} for urgent assistance.",
                    result.failedImportFolder,
                    SupportPhoneNumber);
            }

            return result.importActionResult;
        }

        /// <summary>
        /// Returns the outcome together with the failed-import folder, which is an empty string on
        /// success.
        /// </summary>
        private async Task<(ImportActionResult importActionResult, string failedImportFolder)> ImportProjectsAsync(
            CancellationToken cancellationToken)
        {
            Log.Information("Importing projects...");

            var exportsFolder = FolderPaths.Exports;
            var di = new DirectoryInfo(exportsFolder);
            // Only top-level files are listed, so files already moved into an ImportFailed
            // subfolder are not picked up again.
            var projectExportFiles = di.GetFiles("*.ee4", SearchOption.TopDirectoryOnly);
            var projectCount = projectExportFiles.Length;

            // An empty folder counts as success, and no failed-import folder is created.
            if (projectCount == 0)
            {
                DoOnServerProgress("Importing projects complete. " + exportsFolder + " contained zero .ee4 files.");
                return (ImportActionResult.Success, string.Empty);
            }

            var projectIndex = 0;
            var projectsImported = 0;
            var failedImportCount = 0;
            // A ConcurrentBag is used because both the parallel workers and the sequential loop
            // add failed names.
            var failedImports = new ConcurrentBag<string>();

            var archiveFolderName = Path.GetFileName(ArchiveFolder);
            // For example, an ArchiveFolder of "C:\Archive\Run1" gives a folder named
            // "ImportFailedRun1" inside the exports folder.
            var failedImportFolder = Path.Combine(exportsFolder, "ImportFailed" + archiveFolderName);
            var parallelOptions = GetParallelOptions();
            parallelOptions.CancellationToken = cancellationToken;
            var projectTimeTaken = new List<double>();

            // Created up front so ImportProject can move failed files into it; it is deleted at
            // the end if nothing failed and it holds no files.
            if (!Directory.Exists(failedImportFolder))
            {
                Directory.CreateDirectory(failedImportFolder);
            }

            // the complexity of project sizes is that many smaller projects can
            // import very quickly in parallel, but some very large projects can take
            // hours to import (when used in parallel, they are all competing for resources and slow eachother down).
            // We don't want to have one large project importing for 6+ hours
            // while all the other fast projects are importing and have to wait.
            // This is why we spend some time identifying large projects and treat them
            // differently.
            GetGroupedProjectsForExport(
                projectExportFiles,
                parallelOptions.MaxDegreeOfParallelism,
                out var concurrentProjects,
                out var largeProjects);

            // A single stopwatch covers the whole import; ExecuteImport also takes per-project
            // differences from it.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {
                // this block imports the set of smaller projects that we can do concurrently
                await concurrentProjects.ParallelForEachAsync(
                    parallelOptions.MaxDegreeOfParallelism,
                    smallProject =>
                    {
                        DoOnServerProgress($"Starting import of {smallProject.Name}.");

                        // Gives each worker its own 1-based position for the log line and the time
                        // estimate.
                        var justReadByConcurrentThread = Interlocked.Increment(ref projectIndex);

                        // ReSharper disable once AccessToModifiedClosure
                        if (!ExecuteImport(
                            projectCount, 
                            projectTimeTaken, 
                            stopWatch, 
                            smallProject,
                            failedImportFolder, 
                            justReadByConcurrentThread))
                        {
                            // The count feeds the result and the summary, and the name is reported
                            // in FailedProjectNames.
                            Interlocked.Increment(ref failedImportCount);
                            failedImports.Add(smallProject.Name);
                        }

                        DoOnServerProgress($"Finished import of {smallProject.Name}.");

                        // Cancellation is checked after each small project, and the exception ends
                        // up in the catch below.
                        parallelOptions.CancellationToken.ThrowIfCancellationRequested();

                        Interlocked.Increment(ref projectsImported);

                        return Task.CompletedTask;
                    });

                // this block imports the set of larger projects in series (one at a time)
                foreach (var largeProject in largeProjects)
                {
                    // Numbering continues after the parallel batch; with 7 small files, the first
                    // large file is number 8.
                    var increment = Interlocked.Increment(ref projectIndex);

                    DoOnServerProgress($"Starting import of {largeProject.Name}.");

                    if (!ExecuteImport(
                        projectCount, 
                        projectTimeTaken, 
                        stopWatch, 
                        largeProject,
                        failedImportFolder, 
                        increment))
                    {
                        Interlocked.Increment(ref failedImportCount);
                        failedImports.Add(largeProject.Name);
                    }

                    DoOnServerProgress($"Finished import of {largeProject.Name}.");

                    Interlocked.Increment(ref projectsImported);
                    parallelOptions.CancellationToken.ThrowIfCancellationRequested();
                }

                // Runs once after every file has been processed, even if some failed; if it fails,
                // every project counts as failed, which forces ErrorExit below.
                if (!CreateProjectMetaDataAndSecurityNotes())
                {
                    failedImportCount = projectCount;
                }

                stopWatch.Stop();

                Log.Information("Time taken to import {elapsed}", stopWatch.Elapsed);
            }
            catch (OperationCanceledException)
            {
                // Projects not counted as imported are added to the failures already counted; for
                // example, 10 files with 6 processed, one of which failed, gives 1 + 4 = 5.
                failedImportCount += projectCount - projectsImported;
                Log.Information("Import was cancelled.");
            }

            if (!cancellationToken.IsCancellationRequested)
            {
                Log.Information("Import has completed.");
            }

            // Successes are derived as total minus failures, and the folder and names are left
            // null when nothing failed.
            var importResult = new ImportSummaryModel
            {
                NoOfSuccessfulProjects = projectCount - failedImportCount,
                NoOfFailedProjects = failedImportCount,
                TotalNoOfProjects = projectCount,
                FailedImportFolder = failedImportCount > 0 ? failedImportFolder : null,
                FailedProjectNames = failedImports.Count > 0 ? failedImports.ToArray() : null
            };

            var resultOutputWhenDone = new StringBuilder();
            resultOutputWhenDone.AppendLine(string.Empty);
            resultOutputWhenDone.AppendLine("----------- Begin Import Summary -----------");
            resultOutputWhenDone.AppendLine(importResult.AsJson());
            resultOutputWhenDone.AppendLine("------------ End Import Summary ------------");

            // The summary is the model's JSON wrapped between marker lines.
            DoOnServerCommandSummary(resultOutputWhenDone.ToString(), projectCount, failedImportCount);

            // all projects failed to import
            if (projectCount == failedImportCount)
            {
                // When every project fails, the failed-import folder is kept and returned for the
                // error message.
                return (ImportActionResult.ErrorExit, failedImportFolder);
            }

            var dirInfo = new DirectoryInfo(failedImportFolder);

            // The folder is removed only when there were no failures and it contains no files.
            CleanupFailedImportFolderIfEmpty(failedImportCount, dirInfo);

            return failedImportCount == 0
                ? (ImportActionResult.Success, string.Empty)
                : (ImportActionResult.ErrorContinue, failedImportFolder);
        }

        /// <summary>
        /// Uses its own scope and unit of work, and commits only after the domain service returns.
        /// Any exception is logged and reported as false.
        /// </summary>
        private static bool CreateProjectMetaDataAndSecurityNotes()
        {
            try
            {
                using (var scope = IoC.Container.BeginLifetimeScope())
                {
                    using (var unitOfWork = scope.Resolve<IUnitOfWork>())
                    {
                        var importService = scope.Resolve<IImportProjectScheduleDomainService>();
                        importService.CreateProjectMetaDataAndSecurityNodes(unitOfWork);
                        unitOfWork.Commit();
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Error(exception, "Error whilst creating project metadata, folders and security nodes");
                return false;
            }
        }

        /// <summary>
        /// Logs progress, checks that the file still exists, runs ImportProject and records the
        /// duration only when the import succeeds. It returns false when the file is missing or the
        /// import fails.
        /// </summary>
        private bool ExecuteImport(
            int projectCount,
            List<double> projectTimeTaken,
            Stopwatch stopWatch,
            FileInfo projectFile,
            string failedImportFolder, 
            int projectIndex)
        {
            // The timing list is read under the lock that guards writes (taken inside
            // GenerateRemainingTimeProgress), while other workers may be adding to it.
            var progress = TimeRemainingCalculator.GenerateRemainingTimeProgress(projectIndex, projectCount, projectTimeTaken);

            // Start mark; the difference taken after a successful import is this project's
            // wall-clock time.
            var taskTimeSoFar = stopWatch.Elapsed;

            // The file name without its extension is used as the project name in the logs.
            var importProject = Path.GetFileNameWithoutExtension(projectFile.Name);

            Log.Information(
                "Importing project {ProjectName} {CurrentProjectIndex} of {TotalProjectCount}. Estimated Time Remaining: {RemainingTime:l}",
                importProject,
                projectIndex,
                projectCount,
                progress);

            // A file listed at the start may have been removed by the time its turn comes.
            if (!projectFile.Exists)
            {
                Log.Error("Importing project {ProjectName} failed. File not found.", importProject);

                return false;
            }

            if (!ImportProject(
                projectFile.FullName,
                importProject,
                failedImportFolder))
            {
                return false;
            }

            // Failed imports return earlier, so the estimate is built only from successful
            // durations.
            var calculationTime = stopWatch.Elapsed.Subtract(taskTimeSoFar);

            lock (projectTimeTaken)
            {
                projectTimeTaken.Add(calculationTime.TotalMilliseconds);
            }

            return true;
        }

        /// <summary>
        /// Each group is sorted by ascending size, so smaller files start first. With a degree
        /// below 2 parallelism brings no gain, so every file goes to the sequential group instead.
        /// </summary>
        private void GetGroupedProjectsForExport(FileInfo[] projectExportFiles,
            int maxDegreeOfParallelism,
            out IReadOnlyCollection<FileInfo> concurrentProjects,
            out IReadOnlyCollection<FileInfo> sequentialProjects)
        {
            if (maxDegreeOfParallelism < 2)
            {
                concurrentProjects = Array.Empty<FileInfo>();

                sequentialProjects = projectExportFiles
                    .OrderBy(item => item.Length)
                    .ToArray();

                return;
            }

            var small = new List<FileInfo>();
            var large = new List<FileInfo>();

            foreach (var projectExportFile in projectExportFiles)
            {
                // The comparison is strict, so a file of exactly the threshold size goes to the
                // large group.
                if (projectExportFile.Length < LargeProjectExportSize)
                {
                    small.Add(projectExportFile);
                }
                else
                {
                    large.Add(projectExportFile);
                }
            }

            concurrentProjects = small.OrderBy(item => item.Length).ToArray();
            sequentialProjects = large.OrderBy(item => item.Length).ToArray();
        }

        private static ParallelOptions GetParallelOptions()
        {
            var parallelOptions = ParallelHelper.GetParallelOptions();

            var maxImportsAllowed = ApplicationConfigurationHelper.GetValueOrDefault(
                "MaxConcurrentImports",
                DefaultMaxConcurrentImports);

            // For example, if ParallelHelper gives 8 and no value is configured, the cap of 4 is
            // used.
            if (parallelOptions.MaxDegreeOfParallelism > maxImportsAllowed)
            {
                parallelOptions.MaxDegreeOfParallelism = maxImportsAllowed;
            }

            return parallelOptions;
        }

        /// <summary>
        /// Reads the file into blocks and sends it to the command service within a fresh scope. On
        /// a non-success status, the file is moved into the failed folder with a .log beside it,
        /// and false is returned. On success, the aggregate controller is purged for the returned
        /// id and the file is archived. Exceptions are logged and return false.
        /// </summary>
        private bool ImportProject(string projectFile, string projectName, string failedImportFolder)
        {
            try
            {
                var data = GetFileData(projectFile);

                using (var scope = IoC.Container.BeginLifetimeScope())
                {
                    var service = scope.Resolve<IProjectManagementCommandService>();
                    var aggregateController = scope.Resolve<IAggregateController>();

                    var request = new ImportProjectRequest
                    {
                        Data = data
                    };

                    var response = service.ImportProject(request);

                    if (response.Status != ReturnStatus.Success)
                    {
                        var exportFileName = Path.GetFileName(projectFile);
                        var failedImportArchive = Path.Combine(failedImportFolder, exportFileName);

                        var errorFile = Path.Combine(failedImportFolder, exportFileName + ".log");

                        File.Move(projectFile, failedImportArchive);
                        // The log file holds the stack-trace text when present, otherwise the
                        // plain error.
                        File.WriteAllText(errorFile, response.ErrorWithStackTrace ?? response.Error);

                        Log.Warning("Import error: {ImportError}", response.Error);

                        return false;
                    }

                    if (response.ProjectId != null)
                    {
                        var idOfImportedProject = response.ProjectId.Value;
                        // Called only when the service returned an id for the imported project.
                        aggregateController.Purge(idOfImportedProject);
                    }

                    // Only successfully imported files are moved out of the exports folder into
                    // the archive.
                    FileArchiver.Archive(ArchiveFolder, projectFile);
                }
            }
            catch (Exception exception)
            {
                Log.Error(exception, "Error importing project {ProjectName}", projectName);

                return false;
            }

            return true;
        }

        private static byte[][] GetFileData(string exportFile)
        {
            using (var fileStream = File.OpenRead(exportFile))
            {
                // The whole file is read as an array of blocks, and the stream is disposed once
                // reading finishes.
                return fileStream.ReadLargeDataIntoBlocks();
            }
        }

        private static void CleanupFailedImportFolderIfEmpty(int failedImports, DirectoryInfo failedImportFolder)
        {
            try
            {
                // All three conditions must hold; GetFiles counts files only, and a failure to
                // delete is logged by the catch below.
                if (failedImports == 0
                    && failedImportFolder.Exists
                    && failedImportFolder.GetFiles().Length == 0)
                {
                    failedImportFolder.Delete();
                }
            }
            catch (Exception exception)
            {
                // We want to catch any exception that might occur here. No matter what it is,
                // this exception isn't important enough to prevent normal running of the service. 
                Log.Error(exception, "Unable to delete Failed Imports folder " + failedImportFolder.FullName);
            }
        }
    }
}
