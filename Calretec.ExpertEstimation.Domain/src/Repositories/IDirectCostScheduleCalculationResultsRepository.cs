/*
 * Repository contract for the DirectCostScheduleCalculationResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IDirectCostScheduleCalculationResultsRepository : ISerialWriteAccessRepository<DirectCostScheduleCalculationResults>
    {
    }
}
