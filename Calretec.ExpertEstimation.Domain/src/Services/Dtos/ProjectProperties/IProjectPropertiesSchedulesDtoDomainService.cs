/*
 * Converts a project into its schedules properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesSchedulesDtoDomainService
	{
		ProjectPropertiesSchedulesDto ToDto(Project project);
	}
}
