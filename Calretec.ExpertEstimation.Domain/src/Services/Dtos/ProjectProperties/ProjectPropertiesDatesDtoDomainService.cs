/*
 * Puts the project's created, submission-due and submitted dates into the dates dto, together with
 * the last-modified date taken from the separate project result.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesDatesDtoDomainService : DomainService, IProjectPropertiesDatesDtoDomainService
    {
        public ProjectPropertiesDatesDto ToDto(Project project, ProjectResult projectResult)
        {
            // Only the last-modified date comes from projectResult, so the caller must pass the
            // result that belongs to this project.
            return new ProjectPropertiesDatesDto(project.Created, projectResult.LastModifiedDate, project.SubmissionDueDate, project.SubmittedDate);
        }
    }
}
