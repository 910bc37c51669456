/*
 * Builds, prepares and removes a scratch directory for one product component under the user's temp
 * folder. Most directory work goes through the injected IFileSystem, so it can be substituted. A
 * caller first generates the path, then makes the folder before use, and cleans it afterwards.
 * Making either creates the folder or empties a leftover one. Both make and clean report to the
 * progress reporter before rethrowing a failure to the caller.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using Calretec.ProductSelector.UI.Extensions;

namespace Calretec.ProductSelector.UI.Engine.ComponentDownloaders
{
    public class TemporaryFilePathManager : ITemporaryFilePathManager
    {
        private readonly IFileSystem _fileSystem;

        public TemporaryFilePathManager(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public string GenerateTemporaryInstallationPath(string productName, string componentName, string componentVersion)
        {
            // E.g. product "Prod", component "Comp" and version "1.2" give "Prod.Comp.1.2" under
            // Path.GetTempPath(), so the same inputs always map to the same folder; this is why a
            // leftover folder gets emptied rather than reused as is.
            var generatedTemporaryPath = $"{productName}.{componentName}.{componentVersion}";
            // This uses the real Path class rather than _fileSystem, but it only builds a string
            // and touches no disk.
            var temporaryInstallPath = Path.Combine(System.IO.Path.GetTempPath(), generatedTemporaryPath);

            return temporaryInstallPath;
        }
        public void MakeTemporaryInstallationPath(IProgressReporter progressReporter, string temporaryInstallationPath)
        {
            try
            {
                if (!_fileSystem.Directory.Exists(temporaryInstallationPath))
                {
                    progressReporter.Report($"Creating temporary installation directory {temporaryInstallationPath}");
                    _fileSystem.Directory.CreateDirectory(temporaryInstallationPath);
                }
                else
                {
                    progressReporter.Report($"Cleaning existing temporary installation directory {temporaryInstallationPath}");
                    _fileSystem.DirectoryInfo.FromDirectoryName(temporaryInstallationPath).Empty();
                }

            }
            catch (UnauthorizedAccessException ex)
            {
                var message = $"Write access is denied to {temporaryInstallationPath}";
                progressReporter.Report(message);
                // Only access-denied failures get a progress message; other exceptions from Exists
                // or CreateDirectory reach the caller without one.
                throw ex;
            }
        }
        public void CleanTemporaryInstallationPath(IProgressReporter progressReporter, string temporaryInstallationPath)
        {
            try
            {
                var files = _fileSystem.DirectoryInfo.FromDirectoryName(temporaryInstallationPath);
                // Delete(true) removes the folder together with everything in it; any failure,
                // such as a folder that is already gone, is reported and rethrown.
                files.Delete(true);
            }
            catch (Exception ex)
            {
                progressReporter.Report($"An error occurred while attempting to clean the temporary installation directory directory {temporaryInstallationPath}");
                throw ex;
            }
        }
    }
}
