/*
 * Converts a project into its resources properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesResourcesDtoDomainService
	{
		ProjectPropertiesResourcesDto ToDto(Project project);
	}
}
