/*
 * Converts save points into DTOs, one at a time or as a sequence, and turns a ProjectSavePoints
 * aggregate into an info DTO.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectSavePointDtos
{
	public interface IProjectSavePointsDtoDomainService
	{
		ProjectSavePointDto ToDto(ISavePoint savePoint);
		IEnumerable<ProjectSavePointDto> ToDtos(IEnumerable<ISavePoint> savePoints);
		ProjectSavePointsInfoDto ToInfoDto(ProjectSavePoints savePoints);
	}
}
