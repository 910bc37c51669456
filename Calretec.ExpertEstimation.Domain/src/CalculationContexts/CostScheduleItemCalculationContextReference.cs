/*
 * Pairs a cost schedule item with its current calculation result so the two can be looked up
 * together. The item is fixed at construction, but the result can be swapped through UpdateResult,
 * so callers holding this reference see the latest result.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public class CostScheduleItemCalculationContextReference<TItem, TItemResult> : ICostScheduleItemCalculationContextReference<TItem, TItemResult> where TItem : ICostScheduleItem where TItemResult: ICostScheduleItemCalculationResult
    {
        public CostScheduleItemCalculationContextReference(
            TItem item,
            TItemResult itemResult)
        {
            Item = item;
            ItemResult = itemResult;
        }

        /// <summary>
        /// Returns Guid.Empty when the item is null, so lookups keyed by this id never meet a null.
        /// </summary>
        public Guid ItemId => Item?.Id ?? Guid.Empty;
        public TItem Item { get; }
        public TItemResult ItemResult { get; private set; }

        public void UpdateResult(TItemResult result)
        {
            ItemResult = result;
        }
    }
}
