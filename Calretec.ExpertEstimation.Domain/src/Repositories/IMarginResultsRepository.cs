/*
 * Repository contract for the MarginResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IMarginResultsRepository : ISerialWriteAccessRepository<MarginResults>
    {
    }
}
