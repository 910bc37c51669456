/*
 * Result of calculating an ICostEstimate: settable totals, one result per line, and accumulated
 * resource and matrix item usage. UpdateResult takes another result to update this one from.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICostEstimateCalculationResult : IEntity, ICalculationResult<ICostEstimate>, IAccumulateResourceUsage, IAccumulateMatrixItemUsage, IGetPersisted, IShard
    {
        decimal Total { get; set; }
        decimal TotalExcludingResourcesWithSellRates { get; set; }
        IList<ICostEstimateLineCalculationResult> LineResults { get; }

        void UpdateResult(ICostEstimateCalculationResult newResultData);
    }
}
