/*
 * Converts a project folder into a ProjectFolderDto through one ToDto method.
 */
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IProjectFolderDtoDomainService
	{
		ProjectFolderDto ToDto(IProjectFolder folder);
	}
}
