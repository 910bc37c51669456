using System;
using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    /// <summary>
    /// Imports a project exported by this version of Expert Estimation (.EE4, the blocks the
    /// server's export wrote) into the chosen folder of the connected server.
    /// </summary>
    public class DotNetProjectImporter : IProjectImporter
    {
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly ICurrentUser _currentUser;

        public DotNetProjectImporter(IProjectManagementCommandService projectManagementCommandService, ICurrentUser currentUser)
        {
            _projectManagementCommandService = projectManagementCommandService;
            _currentUser = currentUser;
        }

        public bool CanImport(string fileName)
        {
            return !string.IsNullOrWhiteSpace(fileName)
                   && string.Equals(Path.GetExtension(fileName), ".ee4", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The project goes to the server the client is connected to (serverEndpoint is that
        /// server's address).
        /// </summary>
        public ImportResult Import(string fileName, string serverEndpoint, Guid folderId)
        {
            byte[][] data;
            using (var stream = System.IO.File.OpenRead(fileName))
            {
                data = stream.ReadLargeDataIntoBlocks();
            }

            var response = _projectManagementCommandService.ImportProjectIntoFolder(new ImportProjectIntoFolderRequest
            {
                Data = data,
                FolderId = folderId,
                UserId = _currentUser.UserId
            });

            return new ImportResult
            {
                Status = response.Status,
                ProjectId = response.ProjectId,
                Error = response.Status == ReturnStatus.Success
                    ? null
                    : response.Error ?? string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage))
            };
        }
    }
}
