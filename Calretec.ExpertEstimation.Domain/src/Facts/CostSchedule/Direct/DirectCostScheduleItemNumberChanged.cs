/*
 * Records a change to a direct cost schedule item's number, keeping the prior number as a string;
 * strings are immutable, so the prior value cannot be altered through the item.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemNumberChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemNumberChanged(Guid projectId, IDirectCostScheduleItem item, string previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public string PreviousValue { get; set; }
    }
}
