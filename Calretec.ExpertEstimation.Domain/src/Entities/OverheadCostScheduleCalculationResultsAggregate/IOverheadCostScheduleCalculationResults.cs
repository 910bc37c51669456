/*
 * Persistable owner of overhead cost item result shards with nullable schedule totals and
 * read-only carbon factor totals; it also accumulates resource and matrix item usage.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate
{
    public interface IOverheadCostScheduleCalculationResults : IAccumulateResourceUsage, IAccumulateMatrixItemUsage, IGetPersisted, IShardOwner<IOverheadCostScheduleItemCalculationResult>
    {
        void ReplaceItemResults(IEnumerable<IOverheadCostScheduleItemCalculationResult> newResults);
        /// <summary>
        /// Nullable here, whereas the direct cost results use plain decimals, so readers must allow
        /// for no value.
        /// </summary>
        decimal? Total { get; set; }
        decimal? AnticipatedTotal { get; set; }
        IReadOnlyDictionary<Guid, decimal> CarbonFactorTotals { get; }

        void SetCarbonFactorTotals(IDictionary<Guid, decimal> carbonFactorUsage);
    }
}
