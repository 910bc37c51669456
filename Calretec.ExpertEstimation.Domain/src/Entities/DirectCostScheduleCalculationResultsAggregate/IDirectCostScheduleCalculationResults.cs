/*
 * Persistable owner of direct cost item result shards with schedule-wide totals: provisional sum,
 * total, hidden total, total excluding hidden, anticipated total and carbon factor totals; it also
 * accumulates resource and matrix item usage.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate
{
    public interface IDirectCostScheduleCalculationResults : IAccumulateResourceUsage, IAccumulateMatrixItemUsage, IGetPersisted, IShardOwner<IDirectCostScheduleItemCalculationResult>
    {
        void ReplaceItemResults(IEnumerable<IDirectCostScheduleItemCalculationResult> newResults);
        decimal ProvisionalSumTotal { get; set; }
        decimal Total { get; set; }
        decimal HiddenTotal { get; set; }
        /// <summary>
        /// Has no setter, so it cannot be assigned alongside Total and HiddenTotal.
        /// </summary>
        decimal TotalExcludingHidden { get; }
        decimal AnticipatedTotal { get; set; }
        /// <summary>
        /// Exposed read-only; the only way this interface offers to change it is
        /// SetCarbonFactorTotals.
        /// </summary>
        IReadOnlyDictionary<Guid, decimal> CarbonFactorTotals { get; }

        void SetCarbonFactorTotals(IDictionary<Guid, decimal> carbonFactorUsage);
    }
}
