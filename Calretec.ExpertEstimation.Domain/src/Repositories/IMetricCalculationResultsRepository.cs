/*
 * Repository contract for the MetricCalculationResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IMetricCalculationResultsRepository : ISerialWriteAccessRepository<MetricCalculationResults>
    {
    }
}
