/*
 * Copies the project's descriptive fields into the details dto: name, reporting name, tender
 * number, client, description, type, status and reference code, in the positional order the dto
 * constructor takes them.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesDetailsDtoDomainService : DomainService, IProjectPropertiesDetailsDtoDomainService
    {
        public ProjectPropertiesDetailDto ToDto(Project project)
        {
            return new ProjectPropertiesDetailDto(project.Name, project.ProjectNameForReporting, 
                project.TenderNumber, project.Client, project.Description, 
                project.ProjectType, project.ProjectStatus,
                project.ProjectReferenceCode);
        }
    }
}
