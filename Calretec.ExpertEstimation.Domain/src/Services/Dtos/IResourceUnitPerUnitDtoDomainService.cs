/*
 * Converts resource unit-per-unit entries into UnitPerUnitDto, one entry at a time or as a
 * sequence.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IResourceUnitPerUnitDtoDomainService
	{
		WebServices.Resource.UnitPerUnitDto ToDto(IResourceUnitPerUnit unitPerUnits);
        IEnumerable<WebServices.Resource.UnitPerUnitDto> ToDtos(IEnumerable<IResourceUnitPerUnit> unitPerUnit);
    }
}
