/*
 * Repository contract for the SpreadGroups aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ISpreadGroupsRepository : ISerialWriteAccessRepository<SpreadGroups>
    {
    }
}
