/*
 * Converts a project into its details properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesDetailsDtoDomainService
	{
		ProjectPropertiesDetailDto ToDto(Project project);
	}
}
