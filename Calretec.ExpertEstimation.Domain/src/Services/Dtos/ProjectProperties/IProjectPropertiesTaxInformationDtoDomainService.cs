/*
 * Converts a project into its tax information properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesTaxInformationDtoDomainService
	{
		ProjectPropertiesTaxInformationDto ToDto(Project project);
	}
}
