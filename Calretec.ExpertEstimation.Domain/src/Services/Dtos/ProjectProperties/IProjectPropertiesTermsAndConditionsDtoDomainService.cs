/*
 * Converts a project into its terms and conditions properties DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesTermsAndConditionsDtoDomainService
	{
		ProjectPropertiesTermsAndConditionsDto ToDto(Project project);
	}
}
