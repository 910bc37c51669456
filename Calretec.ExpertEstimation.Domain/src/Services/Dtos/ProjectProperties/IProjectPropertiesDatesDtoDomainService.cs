/*
 * Converts a project and its project result into the dates properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesDatesDtoDomainService
	{
		ProjectPropertiesDatesDto ToDto(Project project, ProjectResult projectResult);
	}
}
