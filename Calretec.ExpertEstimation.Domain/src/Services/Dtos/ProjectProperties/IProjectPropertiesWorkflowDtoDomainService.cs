/*
 * Converts a project into its workflow properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties

{
	public interface IProjectPropertiesWorkflowDtoDomainService
	{
		ProjectPropertiesWorkflowDto ToDto(Project project);
	}
}
