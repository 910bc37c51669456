/*
 * Repository contract for the direct cost estimate calculation results aggregate; it adds nothing
 * to ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;

namespace Calretec.ExpertEstimation.Domain.Repositories.CalculationResults
{
    public interface IDirectCostEstimateCalculationResultsAggregateRepository : ISerialWriteAccessRepository<DirectCostEstimateCalculationResultsAggregate>
    {
    }
}
