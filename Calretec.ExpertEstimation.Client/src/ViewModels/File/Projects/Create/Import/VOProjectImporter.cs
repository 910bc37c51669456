using System;
using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Import;
using Calretec.ExpertEstimation.ImportExport;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    /// <summary>
    /// Imports a project file of the older Expert Estimation (.EE3, the Visual Objects version)
    /// by running the importer program (Calretec.ExpertEstimation.Import.exe) beside the client:
    /// it reads the old tables and sends the converted project to the server. The importer writes
    /// the new project's id and then its warnings on its output, and its errors on its error
    /// output.
    /// </summary>
    public class VOProjectImporter : IProjectImporter
    {
        public const string ImporterFileName = "Calretec.ExpertEstimation.Import.exe";

        private readonly IImportExeInvoker _importExeInvoker;

        public VOProjectImporter(IImportExeInvoker importExeInvoker)
        {
            _importExeInvoker = importExeInvoker;
        }

        public bool CanImport(string fileName)
        {
            return !string.IsNullOrWhiteSpace(fileName)
                   && string.Equals(Path.GetExtension(fileName), ".ee3", StringComparison.OrdinalIgnoreCase);
        }

        public ImportResult Import(string fileName, string serverEndpoint, Guid folderId)
        {
            var args = $"\"{fileName}\" {folderId} {serverEndpoint}";
            var returnCode = _importExeInvoker.Run(ImporterFileName, args, false);

            var outputLines = (_importExeInvoker.Output ?? string.Empty)
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (returnCode == ReturnCode.Success && outputLines.Length > 0 && Guid.TryParse(outputLines[0].Trim(), out var projectId))
            {
                return new ImportResult
                {
                    Status = ReturnStatus.Success,
                    ProjectId = projectId,
                    Warnings = outputLines.Skip(1).ToList()
                };
            }

            var error = string.IsNullOrWhiteSpace(_importExeInvoker.Errors)
                ? returnCode.ToDescription()
                : _importExeInvoker.Errors.Trim();
            if (returnCode == ReturnCode.FeatureWarnings)
            {
                error = "The project uses features that this version of Expert Estimation cannot import.";
            }

            return new ImportResult
            {
                Status = ReturnStatus.Failed,
                Error = error,
                Warnings = outputLines.ToList()
            };
        }
    }
}
