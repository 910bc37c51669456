/*
 * Cost estimate repository contract fixed to OverheadCostEstimateAggregate through
 * ICostEstimateAggregateRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IOverheadCostEstimateAggregateRepository : ICostEstimateAggregateRepository<OverheadCostEstimateAggregate>
    {
    }
}
