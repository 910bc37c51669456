/*
 * Persistable aggregate owning cost estimate shards; AddCostEstimate returns a Guid, and
 * RemoveCostEstimate takes an id and returns an IUpdatableCostEstimate.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    public interface ICostEstimateAggregate : IShardOwner<IUpdatableCostEstimate>, IGetPersisted
    {
        Guid AddCostEstimate(CostEstimate estimate);
        IUpdatableCostEstimate RemoveCostEstimate(Guid costEstimateId);
    }
}
