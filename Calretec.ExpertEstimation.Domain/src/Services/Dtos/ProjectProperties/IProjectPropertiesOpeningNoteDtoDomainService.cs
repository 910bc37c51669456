/*
 * Converts a project into its opening note properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesOpeningNoteDtoDomainService
	{
		ProjectPropertiesOpeningNoteDto ToDto(Project project);
	}
}
