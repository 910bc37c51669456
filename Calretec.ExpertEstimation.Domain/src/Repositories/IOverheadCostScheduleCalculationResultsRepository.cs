/*
 * Repository contract for the OverheadCostScheduleCalculationResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IOverheadCostScheduleCalculationResultsRepository : ISerialWriteAccessRepository<OverheadCostScheduleCalculationResults>
    {
    }
}
