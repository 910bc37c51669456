/*
 * Repository contract for the GlobalDefines aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IGlobalDefineListRepository : ISerialWriteAccessRepository<GlobalDefines>
    {
    }
}
