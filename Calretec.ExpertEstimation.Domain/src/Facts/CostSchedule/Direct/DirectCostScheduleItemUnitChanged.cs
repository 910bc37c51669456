/*
 * Records a unit change on a direct cost schedule item, keeping the prior unit as a string
 * alongside a live reference to the item itself.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemUnitChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemUnitChanged(Guid projectId, IDirectCostScheduleItem item, string previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public string PreviousValue { get; set; }
    }
}
