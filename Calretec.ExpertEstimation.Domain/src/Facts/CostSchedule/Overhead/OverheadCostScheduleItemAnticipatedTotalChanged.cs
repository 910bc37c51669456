/*
 * Fact recording a change to an overhead item's anticipated total, holding the item and the value
 * it had before the change.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemAnticipatedTotalChanged : ProjectRelatedFact
    {
        public OverheadCostScheduleItemAnticipatedTotalChanged(Guid projectId, IOverheadCostScheduleItem item,
            decimal? previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }

        /// <summary>
        /// Nullable, so null here means the total had no value before this change.
        /// </summary>
        public decimal? PreviousValue { get; set; }
    }
}
