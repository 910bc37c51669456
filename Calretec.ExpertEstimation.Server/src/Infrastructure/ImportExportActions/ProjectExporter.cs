/*
 * Exports every non-null project returned by the schedule query service into .ee4 files in an
 * exports folder, running several exports at once. ExportAsync records the archive folder and
 * hands off to ExportProjectsAsync. That method first moves any .ee4 files already in the folder
 * into an archive, then exports each project inside its own child lifetime scope. Workers share
 * counters updated through Interlocked, a timing list written under a lock, and a list of reserved
 * file names guarded by _lock, so projects whose cleaned names match still get distinct files. The
 * run ends with a summary and returns true only when failedExports is zero.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Serilog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    /// <inheritdoc cref="ExportActionBase" />
    public class ProjectExporter : ExportActionBase, IExportProjects
    {
        /// <summary>
        /// Default passed to GetValueOrDefault for "MaxConcurrentExports"; the result can only
        /// lower the degree of parallelism from ParallelHelper, never raise it.
        /// </summary>
        private const int DefaultMaxConcurrentExports = 6;

        /// <inheritdoc />
        public override int Order => 2;

        /// <inheritdoc />
        public override string Name => "Project Exporter";

        /// <inheritdoc />
        public override Task<bool> ExportAsync(string archiveFolder, CancellationToken cancellationToken)
        {
            // Set before exporting because ExportProjectsAsync appends to this value and passes it
            // to FileArchiver when stale export files are found.
            ArchiveFolder = archiveFolder;

            // This path always targets FolderPaths.Exports, while callers of ExportProjectsAsync
            // through IExportProjects can pass any folder.
            return ExportProjectsAsync(FolderPaths.Exports, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<bool> ExportProjectsAsync(string exportsFolder, CancellationToken cancellationToken)
        {
            DoOnServerProgress("Exporting projects started.");

            // Only top-level .ee4 files are collected; files in subfolders are left where they
            // are.
            var existingExportFiles = Directory.GetFiles(exportsFolder, "*.ee4", SearchOption.TopDirectoryOnly);

            if (existingExportFiles.Length > 0)
            {
                // The suffix keeps pre-existing files apart from the caller's archive, e.g. "Run1"
                // becomes "Run1-Pre-Existing"; the property keeps this changed value after the
                // call.
                ArchiveFolder += "-Pre-Existing";

                DoOnServerProgress($"Moving existing .ee4 files to {ArchiveFolder}");
                // Moving old exports out first means the folder afterwards holds only files
                // written by this run.
                FileArchiver.ArchiveMany(ArchiveFolder, existingExportFiles, "(Existed prior to export)");
            }

            var failedExports = 0;

            // The outer scope supplies the query service, and each project resolves its command
            // service from a child of this scope, so per-project services are disposed when that
            // project finishes.
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                var projectScheduleQueryDomainService = scope.Resolve<IProjectScheduleQueryDomainService>();

                var allProjects = projectScheduleQueryDomainService.GetAllProjects();

                // Previously there was a bug in the database, which caused blank/empty projects to be created with no products or recipes.
                // These projects also did not have names, which made exporting them problematic.
                // So we will just ignore them, as they did not include any significant data.
                var validProjects = allProjects.Where(p => p != null).Reverse().ToList();

                // Counts only the non-null projects; both the progress estimate and the summary
                // use this number.
                var projectCount = validProjects.Count;

                // the blank AKA invalid projects were just removed, so count them.
                var invalidProjectCount = allProjects.Length - projectCount;

                var projectIndex = 0;
                var projectsExported = 0;
                // Milliseconds taken by each successful export, read by TimeRemainingCalculator
                // and appended under a lock because workers add to it concurrently.
                var projectTimeTaken = new List<double>();
                var stopWatch = new Stopwatch();
                stopWatch.Start();
                // Names reserved so far in this run, shared by all workers through
                // GetUniqueFileName.
                var projectFileNames = new List<string>();

                var parallelOptions = ParallelHelper.GetParallelOptions();
                parallelOptions.CancellationToken = cancellationToken;

                var maxExportsAllowed = ApplicationConfigurationHelper.GetValueOrDefault(
                    "MaxConcurrentExports",
                    DefaultMaxConcurrentExports);
                // Configuration can only lower the degree: if ParallelHelper gives 8 and no value
                // is configured, 6 is used; if it gives 4, 4 is kept.
                if (parallelOptions.MaxDegreeOfParallelism > maxExportsAllowed)
                {
                    parallelOptions.MaxDegreeOfParallelism = maxExportsAllowed;
                }

                try
                {
                    // Only the degree is passed here, not parallelOptions, so cancellation is
                    // observed by the ThrowIfCancellationRequested call inside each worker.
                    await validProjects.ParallelForEachAsync(
                        parallelOptions.MaxDegreeOfParallelism,
                        project =>
                    {
                        using (var procScope = scope.BeginLifetimeScope())
                        {
                            DoOnServerProgress($"Starting export of {project.Name}.");

                            try
                            {
                                // The estimate uses projectIndex before this worker increments it,
                                // together with whatever timings have been recorded so far.
                                var progress =
                                    TimeRemainingCalculator.GenerateRemainingTimeProgress(
                                        projectIndex,
                                        projectCount,
                                        projectTimeTaken);

                                // Start mark for this project; the shared stopwatch keeps running,
                                // so the later difference is the wall-clock time of this export,
                                // overlapping with the others.
                                var taskTimeSoFar = stopWatch.Elapsed;

                                // Interlocked.Increment gives each worker its own 1-based position
                                // for the log, even when several workers reach this line at once.
                                Log.Information(
                                    "Exporting project {ProjectName} ({CurrentProjectIndex} of {ProjectCount}). Estimated Time Remaining: {RemainingTime}",
                                    project.Name,
                                    Interlocked.Increment(ref projectIndex),
                                    projectCount,
                                    progress);

                                Log.Verbose("Exporting {ProjectName}", project.Name);

                                var createServiceRequest = new ExportProjectRequest
                                {
                                    Id = project.Id,
                                    ExportId = true,
                                    WithAttachments = true,
                                    WithProjectSavePoints = true
                                };

                                var service = procScope.Resolve<IProjectManagementCommandService>();

                                var response = service.ExportProject(createServiceRequest);

                                // A null response or empty data is turned into an exception, so
                                // the catch below logs it and counts a failure; the response's
                                // error messages are appended only when a response exists.
                                if (response == null || response.Data.IsNullOrEmpty())
                                {
                                    throw new ExpertEstimationException(
                                        $"Project was not exported due to an error retrieving the project data. {(response == null ? string.Empty : string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)))}");
                                }

                                var saveFileName = response.ProjectName.CleanForFileName('_');
                                // Two projects whose names clean to the same string reserve
                                // different names here, so neither export overwrites the other's
                                // file.
                                var reservedFileName = GetUniqueFileName(saveFileName, projectFileNames);

                                var file = reservedFileName + ".ee4";
                                // The file lands directly in exportsFolder as "<reserved
                                // name>.ee4".
                                var exportFile = Path.Combine(exportsFolder, file);

                                response.Data.WriteToNewFile(exportFile);

                                // Reached only when the write succeeds, so failed projects add no
                                // timing to the estimate.
                                var calculationTime = stopWatch.Elapsed.Subtract(taskTimeSoFar);

                                lock (projectTimeTaken)
                                {
                                    projectTimeTaken.Add(calculationTime.TotalMilliseconds);
                                }
                            }
                            catch (Exception exception)
                            {
                                // Catching here keeps one failing project from stopping the
                                // others; it is counted in failedExports.
                                Log.Error(exception, "Error exporting project: {ProjectName}", project.Name);
                                DoOnServerProgress($"Error exporting project: {project.Name}.");

                                Interlocked.Increment(ref failedExports);
                            }

                            DoOnServerProgress($"Finished export of {project.Name}.");

                            Interlocked.Increment(ref projectsExported);
                            // Cancellation is checked after each project, and the resulting
                            // OperationCanceledException is handled by the catch below.
                            parallelOptions.CancellationToken.ThrowIfCancellationRequested();

                            return Task.CompletedTask;
                        }
                        });

                    // Reports how many null projects were dropped by the filter above.
                    if (invalidProjectCount > 0)
                    {
                        Log.Information(
                            $"There were {invalidProjectCount} partial projects removed during the export.\r\n" +
                            "These partial projects represent projects that failed to be imported successfully, but created partial data in the database.\r\n" +
                            "No data has been lost.");
                    }

                    stopWatch.Stop();
                }
                catch (OperationCanceledException)
                {
                    // On cancellation, every project not counted in projectsExported is reported
                    // as failed; for example, 10 projects with 4 counted gives 6.
                    failedExports = projectCount - projectsExported;
                    Log.Information("Export was cancelled.");
                }

                var progresssOutput = $"Exported {projectsExported} out of {projectCount} projects.";

                // The summary receives the valid project count and the failure count.
                DoOnServerCommandSummary(progresssOutput, projectCount, failedExports);
            }

            if (!cancellationToken.IsCancellationRequested)
            {
                Log.Information("Export has completed.");
            }

            // True only when no export failed and none was left undone by cancellation.
            return failedExports == 0;
        }

        /// <summary>
        /// Guards projectFileNames so that reserving a name and recording it happen as one step.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// ToUniqueString picks a name not already in the list, comparing case-insensitively under
        /// the current culture. Adding that name inside the same lock stops two workers from
        /// choosing the same one.
        /// </summary>
        private string GetUniqueFileName(string cleanedProjectName, List<string> projectFileNames)
        {
            lock (_lock)
            {
                var reservedFileName = cleanedProjectName.ToUniqueString(
                    projectFileNames,
                    StringComparison.CurrentCultureIgnoreCase);

                projectFileNames.Add(reservedFileName);

                return reservedFileName;
            }
        }
    }
}
