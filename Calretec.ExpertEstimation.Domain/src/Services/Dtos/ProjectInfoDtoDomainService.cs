/*
 * Combines a project and its result into one metadata DTO: ProjectTotal and LastModifiedDate come
 * from the project result and every other field from the project.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ProjectInfoDtoDomainService : DomainService, IProjectInfoDtoDomainService
    {
        public ProjectMetadataDto ToDto(Project project,
                                        ProjectResult projectResult)
        {
            // Both arguments and the project's currency settings are dereferenced, so none may be
            // null. IsProtected only reports whether the project has a password, so no password
            // value reaches the DTO; the base currency is read from the nested currency settings.
            var dto = new ProjectMetadataDto
                      {
                          Id = project.Id,
                          Name = project.Name,
                          ProjectNameForReporting = project.ProjectNameForReporting,
                          Description = project.Description,
                          Client = project.Client,
                          Created = project.Created,
                          CreatedBy = project.CreatedBy,
                          ProjectStatus = project.ProjectStatus,
                          ProjectTotal = projectResult.ProjectTotal,
                          ProjectType = project.ProjectType,
                          FolderId = project.FolderId,
                          LockId = project.LockId,
                          TenderNumber = project.TenderNumber,
                          IsProtected = project.HasPassword,
                          ProjectReferenceCode = project.ProjectReferenceCode,
                          Version = project.Version,
                          SubmissionDueDate = project.SubmissionDueDate,
                          SubmittedDate = project.SubmittedDate,
                          LastModifiedDate = projectResult.LastModifiedDate,
                          IsArchived = project.IsArchived,
                          ProjectBaseCurrency = project.ProjectCurrencySettings.ProjectBaseCurrency,
                          AllowReadOnlyAccess = project.AllowReadOnlyAccess
                      };

            return dto;
        }
    }
}
