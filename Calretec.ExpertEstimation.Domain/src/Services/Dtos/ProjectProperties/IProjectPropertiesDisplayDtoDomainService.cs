/*
 * Converts a project into its display properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties

{
	public interface IProjectPropertiesDisplayDtoDomainService
	{
		ProjectPropertiesDisplayDto ToDto(Project project);
	}
}
