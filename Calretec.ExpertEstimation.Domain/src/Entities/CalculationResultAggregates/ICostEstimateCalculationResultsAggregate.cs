/*
 * Shard owner for cost estimate calculation results; adding returns a Guid, and removing by that
 * Guid returns a result.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates
{
    public interface ICostEstimateCalculationResultsAggregate : IShardOwner<ICostEstimateCalculationResult>
    {
        Guid AddCostEstimateResult(ICostEstimateCalculationResult result);
        ICostEstimateCalculationResult RemoveCostEstimateResult(Guid costEstimateResultId);
    }
}
