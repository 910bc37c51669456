/*
 * Repository contract for the OverheadCostSchedule aggregate, adding nothing beyond
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IOverheadCostScheduleRepository : ISerialWriteAccessRepository<OverheadCostSchedule>
    {
    }
}
