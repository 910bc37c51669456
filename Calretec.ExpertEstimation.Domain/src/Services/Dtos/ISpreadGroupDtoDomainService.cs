/*
 * Converts a spread group entity into a SpreadGroupDto.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface ISpreadGroupDtoDomainService
	{
		SpreadGroupDto ToDto(ISpreadGroup spreadGroup);
	}
}
