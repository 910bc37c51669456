/*
 * Cost estimate repository contract fixed to DirectCostEstimateAggregate through
 * ICostEstimateAggregateRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IDirectCostEstimateAggregateRepository : ICostEstimateAggregateRepository<DirectCostEstimateAggregate>
    {
    }
}
