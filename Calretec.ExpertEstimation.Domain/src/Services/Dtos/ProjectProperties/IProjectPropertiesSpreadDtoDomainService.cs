/*
 * Converts a project into its spread properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties

{
	public interface IProjectPropertiesSpreadDtoDomainService
	{
		ProjectPropertiesSpreadDto ToDto(Project project);
	}
}
