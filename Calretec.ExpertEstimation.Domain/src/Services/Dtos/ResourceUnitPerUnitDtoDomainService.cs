/*
 * Maps resource unit-per-unit entities onto DTOs field by field. The collection overload runs that
 * single-item mapping on each element.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ResourceUnitPerUnitDtoDomainService : DomainService, IResourceUnitPerUnitDtoDomainService
    {
        public UnitPerUnitDto ToDto(IResourceUnitPerUnit unitPerUnit)
        {
            return new UnitPerUnitDto
            {
                Id = unitPerUnit.Id,
                Unit = unitPerUnit.Unit,
                UnitMultiplier = unitPerUnit.UnitMultiplier,
                Comment = unitPerUnit.Comment,
            };
        }

        public IEnumerable<UnitPerUnitDto> ToDtos(IEnumerable<IResourceUnitPerUnit> unitPerUnits)
        {
            // ToArray runs ToDto for every element at once, so enumerating the result later does
            // not rerun the mapping.
            return unitPerUnits.Select(ToDto).ToArray();
        }
    }
}
