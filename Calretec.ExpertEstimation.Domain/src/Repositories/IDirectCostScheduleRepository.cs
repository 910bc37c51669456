/*
 * Repository contract for the DirectCostSchedule aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IDirectCostScheduleRepository : ISerialWriteAccessRepository<DirectCostSchedule>
    {
    }
}
