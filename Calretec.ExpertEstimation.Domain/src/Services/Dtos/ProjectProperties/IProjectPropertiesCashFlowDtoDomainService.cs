/*
 * Converts a project into its cash flow properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties

{
	public interface IProjectPropertiesCashFlowDtoDomainService
	{
		ProjectPropertiesCashFlowDto ToDto(Project project);
	}
}
