/*
 * Maps a spread group onto its DTO. It copies the id, name, unit and description, and turns the
 * assigned direct cost schedule ids into a list.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class SpreadGroupDtoDomainService : DomainService, ISpreadGroupDtoDomainService
    {
        public SpreadGroupDto ToDto(ISpreadGroup spreadGroup)
        {
            return new SpreadGroupDto
            {
                Id = spreadGroup.Id,
                Name = spreadGroup.Name,
                Unit = spreadGroup.Unit,
                Description = spreadGroup.Description,
                AssignedDirectCostScheduleIds = spreadGroup.AssignedDirectCostScheduleIds.ToList(),
            };
        }
    }
}
