/*
 * Repository contract for the ResourceSchedule aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IResourceScheduleRepository : ISerialWriteAccessRepository<ResourceSchedule>
    {
    }
}
