/*
 * Builds a project's calculation properties DTO from the project and an array of project margins.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Calculations.Calculators;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesCalculationsDtoDomainService
	{
		ProjectPropertiesCalculationsDto ToDto(Project project, IProjectMargin[] projectMargins);
	}
}
