/*
 * Records a quantity change on a direct cost schedule item, keeping the prior value as a nullable
 * decimal, so null is a possible prior value.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemQuantityChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemQuantityChanged(Guid projectId, IDirectCostScheduleItem item, decimal? previousValue, bool ineligibleCostEstimateLinesExist) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
            IneligibleCostEstimateLinesExist = ineligibleCostEstimateLinesExist;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public decimal? PreviousValue { get; set; }
        /// <summary>
        /// Passed in by the caller; this class does not work it out from the item.
        /// </summary>
        public bool IneligibleCostEstimateLinesExist { get; set; }
    }
}
