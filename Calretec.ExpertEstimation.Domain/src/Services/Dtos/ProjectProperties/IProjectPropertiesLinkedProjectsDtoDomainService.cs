/*
 * Converts a project into its linked projects properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties

{
	public interface IProjectPropertiesLinkedProjectsDtoDomainService
	{
		ProjectPropertiesLinkedProjectsDto ToDto(Project project);
	}
}
