/*
 * Records a specific margin value change on a direct cost schedule item; the prior value is a
 * non-nullable decimal, unlike in the quantity and percentage facts.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemSpecificMarginValueChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemSpecificMarginValueChanged(Guid projectId, IDirectCostScheduleItem item, decimal previousValue) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public decimal PreviousValue { get; set; }
    }
}
