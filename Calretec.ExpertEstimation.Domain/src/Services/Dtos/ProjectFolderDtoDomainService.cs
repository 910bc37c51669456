using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// Copies a folder's id, name and parent id into a DTO (the root marked as such).
    /// </summary>
    public class ProjectFolderDtoDomainService : DomainService, IProjectFolderDtoDomainService
    {
        public ProjectFolderDto ToDto(IProjectFolder folder)
        {
            var dto = new ProjectFolderDto
                      {
                          Id = folder.Id,
                          Name = folder.Name,
                          ParentId = folder.ParentId,
                          IsRoot = folder.Id == ProjectFolder.RootFolderId
                      };
            return dto;
        }
    }
}
