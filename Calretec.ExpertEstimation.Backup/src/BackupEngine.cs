/*
 * Backs up the server's projects into one zip archive, which is written to a file and also
 * returned as bytes. Run first checks that the project management service answers and that the
 * target file can be created. It then fetches the map of project ids to names and passes it to
 * CreateBackupFile, which adds one uncompressed entry per project through AddProjectToBackup.
 * StatusCode is shared state: Run sets it, and a failed project export overwrites it with
 * ExportFailed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Serilog;

namespace Calretec.ExpertEstimation.Backup
{
    public sealed class BackupEngine
    {
        private readonly IProjectQueryService _projectQueryService;
        private readonly IProjectManagementQueryService _projectManagementQueryService;
        private readonly IProjectManagementCommandService _projectCommandService;
        private readonly IFileStreamFactory _fileStreamFactory;

        public BackupEngine(IProjectQueryService projectQueryService, IProjectManagementQueryService projectManagementQueryService, IProjectManagementCommandService projectCommandService, IFileStreamFactory fileStreamFactory)
        {
            _projectQueryService = projectQueryService;
            _projectManagementQueryService = projectManagementQueryService;
            _projectCommandService = projectCommandService;
            _fileStreamFactory = fileStreamFactory;
        }

        /// <summary>
        /// Read this after Run, because a null return on its own does not separate a failed check
        /// from a server with no projects.
        /// </summary>
        public StatusCode StatusCode { get; private set; }

        /// <summary>
        /// Returns null when a check fails or no projects exist. Otherwise it returns the archive
        /// bytes, even if some exports failed, in which case StatusCode is ExportFailed.
        /// </summary>
        public byte[] Run(string file, bool includeAttachments)
        {
            if (!TestConnection())
            {
                StatusCode = StatusCode.TestConnectionFailed;
                return null;
            }
            // The test opens the file with FileMode.Create, so the file is created or emptied
            // before any project is exported.
            if (!TestFileAccess(file))
            {
                StatusCode = StatusCode.TestFileAccessFailed;
                return null;
            }
            var response = _projectQueryService.GetProjectNamesById(new GetProjectNamesByIdRequest());
            var projectNamesAndIds = response.ProjectNamesAndIds;
            Log.Information("Number of Projects: " + (projectNamesAndIds.ProjectNamesByProjectId.IsNullOrEmpty() ? 0m : projectNamesAndIds.ProjectNamesByProjectId.Count));
            // A null or empty map counts as success, but no archive is built and null is returned.
            if (projectNamesAndIds.ProjectNamesByProjectId.IsNullOrEmpty())
            {
                StatusCode = StatusCode.Success;
                return null;
            }
            // This is set before the export loop so that a failed project can downgrade it to
            // ExportFailed.
            StatusCode = StatusCode.Success;
            var result = CreateBackupFile(file, projectNamesAndIds.ProjectNamesByProjectId, includeAttachments);
            Log.Information("Backup Completed");
            return result;
        }

        private byte[] CreateBackupFile(string file, IDictionary<Guid, string> projectNamesById, bool includeAttachments)
        {
            // ReadWrite access is needed because the finished archive is read back from this same
            // stream below.
            using (var stream = _fileStreamFactory.CreateStream(file, FileMode.Create, FileAccess.ReadWrite))
            {
                // leaveOpen is true so that disposing the archive, which writes the zip central
                // directory, keeps the stream usable for reading back.
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    var projectIndex = 1;
                    var numProjects = projectNamesById.Count;
                    foreach (var kvp in projectNamesById)
                    {
                        Log.Information($"Backing up project ({projectIndex} of {numProjects}) : {kvp.Value}... ");
                        // A failing project is logged and skipped, and the loop goes on to the
                        // next one.
                        try
                        {
                            AddProjectToBackup(kvp.Key, archive, includeAttachments);
                            Log.Information("DONE");
                        }
                        catch (Exception e)
                        {
                            Log.Error("FAILED");
                            Log.Error(e, e.Message);
                            StatusCode = StatusCode.ExportFailed;
                        }
                        finally
                        {
                            // The counter is advanced in finally, so the "n of m" log numbering
                            // also moves past failed projects.
                            projectIndex++;
                        }
                    }
                }

                // This runs after the archive is disposed, so the bytes hold the complete zip
                // structure.
                var result = new byte[stream.Length];
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(result, 0, (int)stream.Length);
                return result;
            }
        }

        /// <summary>
        /// Exports one project by id, with attachments if requested, and copies the returned data
        /// chunks into an entry named after the project with the .ee4 extension.
        /// </summary>
        private void AddProjectToBackup(Guid projectId, ZipArchive archive, bool includeAttachments)
        {
            var response = _projectCommandService.ExportProject(new ExportProjectRequest
            {
                Id = projectId,
                ExportId = true,
                WithAttachments = includeAttachments
            });
            if (!response.Success)
            {
                // All error messages are joined one per line; CreateBackupFile catches this
                // exception and records ExportFailed.
                throw new ExpertEstimationException(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
            }
            var entryName = response.ProjectName + ".ee4";
            // In Create mode a ZipArchive allows one open entry stream at a time, so this using
            // block closes the entry before the next project's entry is created.
            using (var entryStream = archive.CreateEntry(entryName, CompressionLevel.NoCompression).Open())
            {
                foreach (var chunk in response.Data)
                {
                    entryStream.Write(chunk, 0, chunk.Length);
                }
            }
        }

        /// <summary>
        /// Any exception from a plain GetEnvironment call is treated as an unreachable server, and
        /// only its message is logged.
        /// </summary>
        private bool TestConnection()
        {
            Log.Information("Testing Server Connection... ");
            try
            {
                _projectManagementQueryService.GetEnvironment(new GetEnvironmentRequest());
                Log.Information("PASSED");
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("FAIL");
                Log.Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Opens a write stream on the path and disposes it at once, only to prove the file can be
        /// created.
        /// </summary>
        private bool TestFileAccess(string path)
        {
            Log.Information("Testing File Access... ");
            Stream fs = null;
            try
            {
                fs = _fileStreamFactory.CreateStream(path, FileMode.Create, FileAccess.Write);
                Log.Information("PASSED" + Environment.NewLine);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("FAIL");
                Log.Error(ex.Message);
                return false;
            }
            finally
            {
                fs?.Dispose();
            }
        }
    }
}
