/*
 * Repository contract for the ResourceScheduleCalculationResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IResourceScheduleCalculationResultsRepository : ISerialWriteAccessRepository<ResourceScheduleCalculationResults>
    {
    }
}
