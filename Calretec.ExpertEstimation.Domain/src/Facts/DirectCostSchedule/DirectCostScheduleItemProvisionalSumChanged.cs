/*
 * Fact recording a change to a direct item's provisional sum, keeping the item and the sum it had
 * before.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemProvisionalSumChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemProvisionalSumChanged(Guid projectId, IDirectCostScheduleItem item, 
            decimal? previousValue) : 
            base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }

        /// <summary>
        /// Null means the item had no provisional sum before the change.
        /// </summary>
        public decimal? PreviousValue { get; set; }
    }
}
