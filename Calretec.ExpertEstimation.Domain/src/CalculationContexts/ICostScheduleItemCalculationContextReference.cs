/*
 * Generic handle that pairs a cost schedule item with its calculation result, limited to the
 * ICostScheduleItem and ICostScheduleItemCalculationResult families.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface ICostScheduleItemCalculationContextReference<TItem, TItemResult>
      where TItem : ICostScheduleItem
      where TItemResult : ICostScheduleItemCalculationResult
    {
        Guid ItemId { get; }
        TItem Item { get; }
        TItemResult ItemResult { get; }

        /// <summary>
        /// ItemResult has only a getter, so a new result is set through this method.
        /// </summary>
        void UpdateResult(TItemResult result);
    }
}
