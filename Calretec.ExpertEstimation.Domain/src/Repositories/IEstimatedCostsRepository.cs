/*
 * Repository contract for the EstimatedCosts aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IEstimatedCostsRepository : ISerialWriteAccessRepository<EstimatedCosts>
    {
    }
}
