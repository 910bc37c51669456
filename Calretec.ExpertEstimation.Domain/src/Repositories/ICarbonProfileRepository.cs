/*
 * Repository contract for the CarbonProfiles aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ICarbonProfileRepository : ISerialWriteAccessRepository<CarbonProfiles>
    {
    }
}
