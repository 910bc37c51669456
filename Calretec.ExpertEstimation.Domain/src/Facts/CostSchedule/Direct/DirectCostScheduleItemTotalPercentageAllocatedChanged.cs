/*
 * Records a change to a direct cost schedule item's total percentage allocated; the prior value is
 * a nullable decimal, copied at construction, so it may be null.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemTotalPercentageAllocatedChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemTotalPercentageAllocatedChanged(Guid projectId, IDirectCostScheduleItem item, decimal? previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public decimal? PreviousValue { get; set; }
    }
}
