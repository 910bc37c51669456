/*
 * Combines a project and its project result into a single ProjectMetadataDto.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IProjectInfoDtoDomainService
	{
		ProjectMetadataDto ToDto(Project project, ProjectResult projectResult);
	}
}
