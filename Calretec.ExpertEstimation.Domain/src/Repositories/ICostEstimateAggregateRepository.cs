using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Repository of the direct or the overhead cost estimate aggregate of a project.
    /// </summary>
    public interface ICostEstimateAggregateRepository<TAggregate> : ISerialWriteAccessRepository<TAggregate>
        where TAggregate : CostEstimateAggregate
    {
    }
}
